/*
 * Formats localized text: each overload looks up a format string from the provider and fills it
 * with one to five arguments through string.Format. Through CallerMemberName the key defaults to
 * the name of the calling member, so inside a property named Greeting, provider.Format(name) reads
 * the entry Greeting.
 */
using System.Runtime.CompilerServices;

namespace Velnetro.Common.Services.Localization
{
    public static class IStringsProviderExtender
    {
        public static string Format(this IStringsProvider provider, object arg0, [CallerMemberName] string key = null)
        {
            // A template that references more placeholders than the arguments supplied makes
            // string.Format throw FormatException.
            return string.Format(provider.Get(key), arg0);
        }

        public static string Format(this IStringsProvider provider, object arg0, object arg1, [CallerMemberName] string key = null)
        {
            return string.Format(provider.Get(key), arg0, arg1);
        }

        public static string Format(this IStringsProvider provider, object arg0, object arg1, object arg2, [CallerMemberName] string key = null)
        {
            return string.Format(provider.Get(key), arg0, arg1, arg2);
        }

        public static string Format(this IStringsProvider provider, object arg0, object arg1, object arg2, object arg3, [CallerMemberName] string key = null)
        {
            return string.Format(provider.Get(key), arg0, arg1, arg2, arg3);
        }

        public static string Format(this IStringsProvider provider, object arg0, object arg1, object arg2, object arg3, object arg4, [CallerMemberName] string key = null)
        {
            return string.Format(provider.Get(key), arg0, arg1, arg2, arg3, arg4);
        }
    }
}
