/*
 * Looks up localized strings by key and gets child providers for a type.
 */
using System;
using System.Runtime.CompilerServices;

namespace Velnetro.Common.Services.Localization
{
    using CallerName = CallerMemberNameAttribute;

    public interface IStringsProvider
    {
        /// <summary>
        /// An omitted key becomes the calling member's name.
        /// </summary>
        string Get([CallerName] string key = null);

        IStringsProvider Child(Type typeKey);
    }
}
