/*
 * Process-wide registry of string providers, keyed by a string or by a type's full name. A
 * provider fixed with Set wins. Otherwise GetActual calls the factory registered with
 * SetDefaultSource for the current ActualLanguage, which starts as en.
 */
using System;
using System.Collections.Generic;

namespace Velnetro.Common.Services.Localization
{
    public static class LocalizationService
    {
        public delegate IStringsProvider CreateProviderHandler(string langId);

        public const string DefaultLang = "en";

        /// <summary>
        /// Holds the providers fixed with Set; registering the same key again replaces the entry.
        /// </summary>
        private static readonly Dictionary<string, IStringsProvider> _knownByType;
        private static readonly Dictionary<string, CreateProviderHandler> _knownFactoryByType;

        static LocalizationService()
        {
            _knownByType = new Dictionary<string, IStringsProvider>();
            _knownFactoryByType = new Dictionary<string, CreateProviderHandler>();

            ActualLanguage = DefaultLang;
        }

        public static string ActualLanguage { get; set; }

        public static IStringsProvider GetActual(Type type)
        {
            // The Type overloads forward type.FullName, so a type and its full-name string share
            // one entry.
            return GetActual(type.FullName);
        }

        public static IStringsProvider GetActual(string key)
        {
            if (_knownByType.TryGetValue(key, out var provider))
            {
                return provider;
            }
            // The factory runs on every call and nothing is cached, so a change of ActualLanguage
            // affects the next lookup. A key with neither a provider nor a factory yields null.
            return Create(key, ActualLanguage);
        }

        public static void Set(Type type, IStringsProvider provider)
        {
            Set(type.FullName, provider);
        }

        public static void Set(string key, IStringsProvider provider)
        {
            _knownByType[key] = provider;
        }

        public static IStringsProvider Create(Type type, string langId)
        {
            return Create(type.FullName, langId);
        }

        public static IStringsProvider Create(string key, string langId)
        {
            if (_knownFactoryByType.TryGetValue(key, out var handler))
            {
                return handler(langId);
            }
            return null;
        }

        public static void SetDefaultSource(Type type, CreateProviderHandler createProvider)
        {
            SetDefaultSource(type.FullName, createProvider);
        }

        public static void SetDefaultSource(string key, CreateProviderHandler createProvider)
        {
            _knownFactoryByType[key] = createProvider;
        }
    }
}
