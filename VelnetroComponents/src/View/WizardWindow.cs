/*
 * Dialog window with an extra back button taken from its template. Its visibility is stored and
 * only applied during ApplyData, and clicks on it raise BackButtonClick instead of going through
 * the base click handling.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Velnetro.Components.View
{
    [TemplatePart(Name = "PART_Back", Type = typeof(Button))]
    public class WizardWindow : BaseDialogWindow
    {
        private Visibility _buttonVisibility = Visibility.Collapsed;

        private Button _backButton;

        public event EventHandler BackButtonClick;

        static WizardWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WizardWindow),
                new FrameworkPropertyMetadata(typeof(WizardWindow)));
        }

        /// <summary>
        /// Only stores the value; the button itself changes the next time ApplyData runs.
        /// </summary>
        public void UpdateBackButton(Visibility visibility)
        {
            _buttonVisibility = visibility;
        }

        protected override void ApplyData()
        {
            base.ApplyData();

            if (_backButton != null)
                _backButton.Visibility = _buttonVisibility;
        }

        public override void OnApplyTemplate()
        {
            // Detaches from the previous part before re-templating, so a replaced template leaves
            // no handler on the old button.
            UnsubscribeButton(_backButton);
            base.OnApplyTemplate();
            _backButton = GetTemplateChild("PART_Back") as Button;
            SubscribeButton(_backButton);
        }

        /// <summary>
        /// Other buttons keep the base behaviour; the back button only notifies subscribers and
        /// does not close anything here.
        /// </summary>
        protected override void OnButtonClick(object sender, RoutedEventArgs e)
        {
            if (sender == _backButton)
                BackButtonClick?.Invoke(_backButton, EventArgs.Empty);
            else
                base.OnButtonClick(sender, e);
        }
    }
}
