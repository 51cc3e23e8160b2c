/*
 * Tests the selection collection, whose constructor hands out a separate modifier through an out
 * parameter while the collection itself is read through Contains, Count and enumeration. The first
 * test logs Changing, Completed and Changed to check their order around each edit; the second
 * checks that nested BeginEdit calls share one edit session.
 */
using System;
using System.Collections.Generic;
using Velnetro.Common.Collections.Selection;
using Xunit;

namespace Velnetro.Tests
{
    public class SelectionTests
    {
        [Fact]
        public void ModifierChangesTheSelectionWithEventsInOrder()
        {
            var selection = new SelectedCollection<string>(out var modifier);
            var log = new List<string>();
            selection.Changing += a =>
            {
                // Changing fires before the edit, so the count is still the old one; Completed
                // runs after the edit, and Changed comes last.
                log.Add("changing " + a.Operation + " " + a.Element + " " + selection.Count);
                a.Completed += () => log.Add("completed " + selection.Count);
            };
            selection.Changed += a => log.Add("changed " + a.Operation);

            Assert.True(modifier.Add("a"));
            // A duplicate add, a missing remove or a clear of an empty selection returns false and
            // raises no events.
            Assert.False(modifier.Add("a"));
            Assert.True(modifier.Add("b"));
            Assert.True(modifier.Remove("a"));
            Assert.False(modifier.Remove("a"));
            Assert.True(selection.Contains("b"));
            Assert.True(modifier.Clear());
            Assert.False(modifier.Clear());

            // Clear carries no element, hence the double space.
            Assert.Equal(new[]
            {
                "changing Add a 0", "completed 1", "changed Add",
                "changing Add b 1", "completed 2", "changed Add",
                "changing Remove a 2", "completed 1", "changed Remove",
                "changing Clear  1", "completed 0", "changed Clear",
            }, log);
            Assert.Empty(selection);
        }

        [Fact]
        public void NestedBeginEditSharesOneSession()
        {
            var selection = new SelectedCollection<int>(out _);
            // With no EditStarted handler attached yet, BeginEdit returns null.
            Assert.Null(selection.BeginEdit());

            var log = new List<string>();
            selection.EditStarted += args =>
            {
                log.Add("started");
                args.Completed += () => log.Add("completed");
            };

            Action outer = selection.BeginEdit();
            Action inner = selection.BeginEdit();
            // Ending the inner edit leaves the session open; only the outer end completes it, and
            // EditStarted fired once.
            inner();
            Assert.Equal(new[] { "started" }, log);
            outer();
            Assert.Equal(new[] { "started", "completed" }, log);

            // A later edit opens a fresh session.
            selection.BeginEdit()();
            Assert.Equal(new[] { "started", "completed", "started", "completed" }, log);
        }
    }
}
