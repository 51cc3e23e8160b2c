/*
 * Supplies localized strings from a WPF ResourceDictionary, optionally prefixing each key. Child
 * makes a provider on the same dictionary with the type name plus a dot as prefix, so key Title
 * under a type named Foo reads Foo.Title.
 */
using System;
using System.Windows;
using Velnetro.Common.Services.Localization;

namespace Velnetro.Components.Common {
    public struct XamlStringsProvider : IStringsProvider {
        public XamlStringsProvider(string dictionaryUrl) {
            Dictionary = new ResourceDictionary { Source = new Uri(dictionaryUrl) };
            KeyPrefix = null;
        }

        public XamlStringsProvider(ResourceDictionary dictionary, string keyPrefix) {
            if (dictionary == null)
                throw new ArgumentNullException(nameof(dictionary));

            Dictionary = dictionary;
            KeyPrefix = keyPrefix;
        }

        public ResourceDictionary Dictionary { get; }
        public string KeyPrefix { get; }

        public string Get(string key = null) {
            // A missing key yields null, and an entry that is not a string makes the cast throw.
            return string.IsNullOrEmpty(KeyPrefix) ? (string)Dictionary[key] : (string)Dictionary[KeyPrefix + key];
        }

        public IStringsProvider Child(Type typeKey) {
            return new XamlStringsProvider(Dictionary, typeKey.Name + ".");
        }
    }
}
