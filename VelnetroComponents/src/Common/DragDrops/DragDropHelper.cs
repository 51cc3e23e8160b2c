/*
 * Drag-and-drop utilities for WPF elements. An IsDragOver attached flag follows drag events so
 * styles can react to it, and a function maps modifier keys to drop effects. Two subscription
 * helpers ask a caller-supplied function whether a drop is acceptable and run the action it
 * returns. OnDragDrop2 builds on OnDragDrop1 by bundling a list of actions into one, and both
 * return an Action that removes the handlers they added.
 */
using System;
using System.Linq;
using System.Windows;

namespace Velnetro.Components.Common.DragDrops {
    public static class DragDropHelper {
        public static readonly DependencyProperty IsDragOverProperty =
            DependencyProperty.RegisterAttached(
                "IsDragOver",
                typeof (bool),
                typeof (DragDropHelper), new PropertyMetadata(false));

        public static void SetIsDragOver(UIElement element, bool value) {
            element.SetValue(IsDragOverProperty, value);
        }

        public static bool GetIsDragOver(UIElement element) {
            return (bool)element.GetValue(IsDragOverProperty);
        }

        /// <summary>
        /// When onDragEnter is given, the flag takes its return value, so the callback decides
        /// whether the drag counts as over; otherwise any DragEnter sets it true. DragLeave and
        /// Drop both clear it. None of these handlers is ever removed.
        /// </summary>
        public static void SubscribeDragOver(UIElement element, Func<DragEventArgs, bool> onDragEnter = null) {
            element.DragEnter += onDragEnter != null
                ? new DragEventHandler((o, args) => SetIsDragOver(element, onDragEnter(args)))
                : new DragEventHandler((o, args) => SetIsDragOver(element, true));

            var dragLeaveEventHandler = new DragEventHandler((o, args) => SetIsDragOver(element, false));
            element.DragLeave += dragLeaveEventHandler;
            element.Drop += dragLeaveEventHandler;
        }

        /// <summary>
        /// Move is always present. Ctrl adds Copy and Shift adds Link, each only when the source
        /// allows it; for example, Ctrl held with Copy allowed gives Move|Copy.
        /// </summary>
        public static DragDropEffects ToCopyOrMoveEffects(this DragEventArgs e) {
            var result = DragDropEffects.Move;
            if ((e.AllowedEffects & DragDropEffects.Copy) == DragDropEffects.Copy && (e.KeyStates & DragDropKeyStates.ControlKey) == DragDropKeyStates.ControlKey)
                result |= DragDropEffects.Copy;

            if ((e.AllowedEffects & DragDropEffects.Link) == DragDropEffects.Link && (e.KeyStates & DragDropKeyStates.ShiftKey) == DragDropKeyStates.ShiftKey)
                result |= DragDropEffects.Link;

            return result;
        }

        /// <summary>
        /// tryDragDrop runs on every DragOver and again on Drop, so it should only build the
        /// action, not perform it. A null result leaves the event unhandled with its default
        /// effects.
        /// </summary>
        public static Action OnDragDrop1(this UIElement element, Func<DragEventArgs, Action> tryDragDrop) {
            element.DragOver += OnDragOver;
            element.Drop += OnDrop;

            void OnDragOver(object sender, DragEventArgs e) {
                if (tryDragDrop(e) != null) {
                    e.Effects = e.ToCopyOrMoveEffects();
                    e.Handled = true;
                }
            }

            void OnDrop(object sender, DragEventArgs e) {
                var action = tryDragDrop(e);
                if (action != null) {
                    e.Handled = true;
                    action();
                }
            }

            return () => {
                element.DragOver -= OnDragOver;
                element.Drop -= OnDrop;
            };
        }

        /// <summary>
        /// The sequence is tested with Any and enumerated again when the action runs, so a lazy
        /// sequence is evaluated twice. A null or empty sequence means no drop.
        /// </summary>
        public static Action OnDragDrop2(this UIElement element, Func<DragEventArgs, System.Collections.Generic.IEnumerable<Action>> tryDragDrop) {
            return OnDragDrop1(element, e => {
                var actions = tryDragDrop(e);
                return actions != null && actions.Any() ? new Action(() => {
                    foreach (var action in actions) {
                        action();
                    }
                }) : null;
            });
        }

        /// <summary>
        /// True once the movement exceeds the system minimum drag distance on either axis.
        /// </summary>
        public static bool DragIsMoreMin(Vector delta) {
            return Math.Abs(delta.X) > SystemParameters.MinimumHorizontalDragDistance || Math.Abs(delta.Y) > SystemParameters.MinimumVerticalDragDistance;
        }
    }
}
