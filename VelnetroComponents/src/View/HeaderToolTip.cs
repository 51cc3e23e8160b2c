/*
 * ToolTip that carries an extra bindable Header string beside its content; the static constructor
 * registers that property and a default style keyed by this type, so a theme template can show the
 * header.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Velnetro.Components.View
{
  public class HeaderToolTip : ToolTip
  {
    public static readonly DependencyProperty HeaderProperty;

    static HeaderToolTip()
    {
      HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(HeaderToolTip));

      DefaultStyleKeyProperty.OverrideMetadata(typeof(HeaderToolTip), new FrameworkPropertyMetadata(typeof(HeaderToolTip)));
    }

    [Bindable(true)]
    public string Header
    {
      get { return (string)GetValue(HeaderProperty); }
      set { SetValue(HeaderProperty, value); }
    }
  }
}
