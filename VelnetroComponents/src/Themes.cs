/*
 * Loads the window styles dictionary once, in the static constructor, from this assembly's
 * Themes/WindowStyles.xaml pack URI. Two entries are exposed by key, and the casts throw if an
 * entry has another type.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Velnetro.Components {
    public static class Themes {
        public static class WindowStyles {
            static WindowStyles() {
                var url = new Uri($"pack://application:,,,/{typeof(WindowStyles).Assembly.GetName().Name};component/Themes/WindowStyles.xaml");
                Dictionary = new ResourceDictionary { Source = url };
            }

            public static ResourceDictionary Dictionary { get; }

            public static Style DialogWindowStyle => (Style)Dictionary["DialogWindowStyle"];
            public static ControlTemplate DialogWindowTemplate => (ControlTemplate)Dictionary["DialogWindowTemplate"];
        }
    }
}
