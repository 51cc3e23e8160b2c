/*
 * Checks how the localization service finds and creates string providers, and how the
 * property-change base class reports changes. A provider backed by a dictionary supplies the
 * texts, and Greeter formats through it by the name of the calling property. Person shows that Set
 * raises PropertyChanged, with the old value, only when the value changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Velnetro.Common.Services.Localization;
using Velnetro.Common.ViewModels;
using Xunit;

namespace Velnetro.Tests
{
    public class LocalizationAndViewModelTests
    {
        private class DictionaryProvider : IStringsProvider
        {
            public DictionaryProvider(string lang)
            {
                Lang = lang;
            }

            public string Lang { get; }

            public Dictionary<string, string> Texts { get; } = new Dictionary<string, string>();

            /// <summary>
            /// A missing key throws from the dictionary indexer instead of returning null.
            /// </summary>
            public string Get(string key = null) => Texts[key];

            /// <summary>
            /// Returning itself makes child lookups share the same texts.
            /// </summary>
            public IStringsProvider Child(Type typeKey) => this;
        }

        private class Greeter
        {
            private readonly IStringsProvider _provider;

            public Greeter(IStringsProvider provider)
            {
                _provider = provider;
            }

            /// <summary>
            /// The "Greeting" text is picked by this member's name, as the test's assertion shows.
            /// </summary>
            public string Greeting => _provider.Format("Ann", 3);

            /// <summary>
            /// One argument for a format with two placeholders makes string formatting throw
            /// FormatException.
            /// </summary>
            public string Broken => _provider.Format("Ann");
        }

        private class Person : BasePropertyChanged
        {
            private string _name = "old";

            public string Name
            {
                get => _name;
                set => Set(ref _name, value);
            }
        }

        [Fact]
        public void LocalizationServiceFindsProvidersThatFormatByMemberName()
        {
            // Greeter is private to this class, so no shown test registers it before this check.
            Assert.Null(LocalizationService.GetActual(typeof(Greeter)));

            LocalizationService.SetDefaultSource(typeof(Greeter), lang => new DictionaryProvider(lang)
            {
                Texts = { ["Greeting"] = "Hello {0}, {1} new", ["Broken"] = "{0} {1}" },
            });
            var created = (DictionaryProvider)LocalizationService.GetActual(typeof(Greeter));
            Assert.Equal(LocalizationService.DefaultLang, created.Lang);
            // The default source is a factory: each lookup builds a new provider in DefaultLang.
            Assert.NotSame(created, LocalizationService.GetActual(typeof(Greeter)));
            Assert.Equal("de", ((DictionaryProvider)LocalizationService.Create(typeof(Greeter), "de")).Lang);

            var greeter = new Greeter(created);
            Assert.Equal("Hello Ann, 3 new", greeter.Greeting);
            Assert.Throws<FormatException>(() => greeter.Broken);

            var stored = new DictionaryProvider("x");
            LocalizationService.Set(typeof(Greeter), stored);
            // A stored instance comes back itself, and the type's full name works as the key.
            Assert.Same(stored, LocalizationService.GetActual(typeof(Greeter).FullName));
        }

        [Fact]
        public void SetRaisesTheOldValueOnlyOnAChange()
        {
            var person = new Person();
            var seen = new List<string>();
            person.PropertyChanged += (s, e) =>
            {
                var args = Assert.IsType<PropertyChangedWithOldArgs<string>>(e);
                // The handler reads the new value from the person, so the event fires after the
                // field is assigned.
                seen.Add(e.PropertyName + ":" + args.OldValue + "->" + person.Name);
            };

            person.Name = "new";
            // Assigning the same value again raises nothing.
            person.Name = "new";
            Assert.Equal(new[] { "Name:old->new" }, seen);
        }
    }
}
