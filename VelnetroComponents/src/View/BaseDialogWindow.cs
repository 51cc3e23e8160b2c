/*
 * Shows caller-supplied content inside a templated dialog frame with OK and Cancel buttons.
 * SetData stores the content, the OK caption and an optional enable binding, and ApplyData puts
 * them into the template parts once OnApplyTemplate has found them. Button styles set through
 * dependency properties reach the parts both when the template is applied and whenever a style
 * changes later.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Velnetro.Components.View
{
  [TemplatePart(Name = "PART_MainGrid", Type = typeof(Grid))]
  [TemplatePart(Name = "PART_OK", Type = typeof(Button))]
  [TemplatePart(Name = "PART_Cancel", Type = typeof(Button))]
  public class BaseDialogWindow : BaseSystemWindow
  {
    public static readonly DependencyProperty OkButtonStyleProperty = DependencyProperty.Register("OkButtonStyle", typeof(Style), typeof(BaseDialogWindow), new PropertyMetadata(null));
    public static readonly DependencyProperty CancelButtonStyleProperty = DependencyProperty.Register("CancelButtonStyle", typeof(Style), typeof(BaseDialogWindow), new PropertyMetadata(null));

    private Button _okButton;
    private Button _cancelButton;
    private Grid _mainGrid;
    private bool _isLoaded = false;

    private UIElement _content;
    private object _okButtonContent;
    private Binding _okButtonEnableBinding;

    public Style OkButtonStyle
    {
      get { return (Style)GetValue(OkButtonStyleProperty); }
      set { SetValue(OkButtonStyleProperty, value); }
    }

    public Style CancelButtonStyle
    {
      get { return (Style)GetValue(CancelButtonStyleProperty); }
      set { SetValue(CancelButtonStyleProperty, value); }
    }

    public BaseDialogWindow()
    {
      WindowStartupLocation = WindowStartupLocation.CenterOwner;
    }

    public void SetData(UIElement content, object okButtonContent, Binding okButtonEnableBinding = null)
    {
      _content = content;
      // A string caption becomes AccessText with '&' turned into '_', so "&Save" shows "Save" with
      // S as the access key.
      if (okButtonContent is string okContent)
        _okButtonContent = new AccessText() { Text = okContent.Replace("&", "_") };
      else
        _okButtonContent = okButtonContent;
      _okButtonEnableBinding = okButtonEnableBinding;

      // _isLoaded is set in OnApplyTemplate; until then each call adds another Loaded handler, and
      // all of them apply the fields as last set.
      if (_isLoaded)
        ApplyData();
      else
        Loaded += (o, e) => ApplyData();
    }

    public override void OnApplyTemplate()
    {
      // Detaching from the previous buttons first keeps a re-applied template from leaving click
      // handlers on old parts.
      UnsubscribeButton(_okButton);
      UnsubscribeButton(_cancelButton);

      base.OnApplyTemplate();

      _okButton = GetTemplateChild("PART_OK") as Button;
      UpdateButtonStyle(_okButton, OkButtonStyle);
      SubscribeButton(_okButton);

      _cancelButton = GetTemplateChild("PART_Cancel") as Button;
      UpdateButtonStyle(_cancelButton, CancelButtonStyle);
      SubscribeButton(_cancelButton);

      _mainGrid = GetTemplateChild("PART_MainGrid") as Grid;
      _isLoaded = true;
    }

    protected virtual void ApplyData()
    {
      // Every child except the first is removed before the content is added, so repeated calls
      // replace the old content instead of stacking it; _mainGrid and _okButton must exist in the
      // template.
      var children = _mainGrid.Children;
      while (children.Count > 1)
        children.RemoveAt(children.Count - 1);
      children.Add(_content);

      _okButton.Content = _okButtonContent;
      if (_okButtonEnableBinding != null)
        _okButton.SetBinding(IsEnabledProperty, _okButtonEnableBinding);
    }

    protected void UnsubscribeButton(Button button)
    {
      if (button != null)
        button.Click -= OnButtonClick;
    }

    protected void SubscribeButton(Button button)
    {
      if (button != null)
        button.Click += OnButtonClick;
    }

    protected virtual void OnButtonClick(object sender, RoutedEventArgs e)
    {
      // OK sets DialogResult to true, which closes a dialog shown with ShowDialog; any other
      // button just closes.
      if (sender == _okButton)
        DialogResult = true;
      else
        Close();
    }

    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      // Before the template is applied the buttons are null and nothing happens; OnApplyTemplate
      // then applies the current style.
      if (e.Property == OkButtonStyleProperty)
        UpdateButtonStyle(_okButton, OkButtonStyle);
      else if (e.Property == CancelButtonStyleProperty)
        UpdateButtonStyle(_cancelButton, CancelButtonStyle);

      base.OnPropertyChanged(e);
    }

    private void UpdateButtonStyle(Button button, Style style)
    {
      // A null style is ignored, so clearing the property leaves the button's current style in
      // place.
      if (button != null && style != null)
        button.Style = style;
    }
  }
}
