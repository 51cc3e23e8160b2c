/*
 * Exposes localized UI text as static string properties grouped into nested classes for buttons,
 * common messages and commands. The static constructor registers a factory that loads per-language
 * strings from XAML resources in this assembly and then takes the root provider. Each nested class
 * derives a child provider from that root on first use, and each property reads its text through
 * that child whenever it is accessed.
 */
using System.Windows;
using System.Windows.Controls;

using Velnetro.Common.Services.Localization;
using Velnetro.Components.Common;

namespace Velnetro.Components
{
  public static class Strings
  {
    private static readonly IStringsProvider Root;

    static Strings()
    {
      // The embedded factory is registered before GetActual runs, so the root provider is fetched
      // only after this type has a default source.
      LocalizationService.SetDefaultSource(typeof(Strings), CreateEmbeddedProvider);
      Root = LocalizationService.GetActual(typeof(Strings));
    }

    /// <summary>
    /// Builds a pack URI into this assembly's resources for one language; for langId "de" the path
    /// ends in "component/Themes/Localized/de/Strings.xaml".
    /// </summary>
    public static IStringsProvider CreateEmbeddedProvider(string langId) =>
        new XamlStringsProvider($"pack://application:,,,/{typeof(Strings).Assembly.GetName().Name};component/Themes/Localized/{langId}/Strings.xaml");

    public static class Buttons
    {
      /// <summary>
      /// Reading Root runs the outer static constructor first, so the child is always derived from
      /// the already registered root.
      /// </summary>
      private static readonly IStringsProvider Class = Root.Child(typeof(Buttons));

      /// <summary>
      /// Get is called on every read rather than cached, so each access asks the provider again.
      /// </summary>
      public static string OK { get { return Class.Get(); } }
      public static string Cancel { get { return Class.Get(); } }
      public static string Yes { get { return Class.Get(); } }
      public static string No { get { return Class.Get(); } }
      public static string Back { get { return Class.Get(); } }
      public static string Continue { get { return Class.Get(); } }
      public static string Terminate { get { return Class.Get(); } }
      public static string ShowDetails { get { return Class.Get(); } }
      public static string HideDetails { get { return Class.Get(); } }
      public static string CopyToClipboard { get { return Class.Get(); } }
      public static string Help { get { return Class.Get(); } }
      public static string SendErrorReport { get { return Class.Get(); } }
      public static string PrivacyPolicy { get { return Class.Get(); } }
    }

    public static class Common
    {
      private static readonly IStringsProvider Class = Root.Child(typeof(Common));

      public static string SendingErrorReport { get { return Class.Get(); } }
      public static string SendErrorReportResult { get { return Class.Get(); } }
    }

    public static class Commands
    {
      private static readonly IStringsProvider Class = Root.Child(typeof(Commands));

      public static string Add { get { return Class.Get(); } }
      public static string Remove { get { return Class.Get(); } }
      public static string Edit { get { return Class.Get(); } }
      public static string Up { get { return Class.Get(); } }
      public static string Down { get { return Class.Get(); } }
      public static string Rename { get { return Class.Get(); } }
      public static string Clone { get { return Class.Get(); } }
      public static string Group { get { return Class.Get(); } }
      public static string Ungroup { get { return Class.Get(); } }
      public static string Skip { get { return Class.Get(); } }
      public static string Clear { get { return Class.Get(); } }
    }
  }
}
