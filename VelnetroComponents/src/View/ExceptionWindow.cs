using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using Velnetro.Components.Common;

namespace Velnetro.Components.View
{
  /// <summary>
  /// Attributes:
  /// PART_Header - TextBox with exception header.
  /// PART_Message - TextBox with exception message.
  /// PART_Stack - TextBox with call stack.
  /// PART_SendResult - TextBox for message about error report sending process/result.
  /// PART_ReportPanel - Grid is visualized when operator can send error report.
  /// PART_Continue - Button to continue processing.
  /// PART_Terminate - Button to terminate application.
  /// PART_Details - Button to visualize/hide details with call stack.
  /// PART_CopyToClipboard - Button to copy info to clipboard.
  /// PART_Help - Button to go to help page.
  /// PART_SendReport - Button to send error report.
  /// PART_PrivacyPolicy - Button to go to privacy policy page.
  /// </summary>
  [TemplatePart(Name = "PART_Header", Type = typeof(TextBox))]
  [TemplatePart(Name = "PART_Message", Type = typeof(TextBox))]
  [TemplatePart(Name = "PART_Stack", Type = typeof(TextBox))]
  [TemplatePart(Name = "PART_SendResult", Type = typeof(TextBox))]
  [TemplatePart(Name = "PART_ReportPanel", Type = typeof(Grid))]
  [TemplatePart(Name = "PART_Continue", Type = typeof(Button))]
  [TemplatePart(Name = "PART_Terminate", Type = typeof(Button))]
  [TemplatePart(Name = "PART_Details", Type = typeof(Button))]
  [TemplatePart(Name = "PART_CopyToClipboard", Type = typeof(Button))]
  [TemplatePart(Name = "PART_Help", Type = typeof(Button))]
  [TemplatePart(Name = "PART_SendReport", Type = typeof(Button))]
  [TemplatePart(Name = "PART_PrivacyPolicy", Type = typeof(Button))]
  public class ExceptionWindow : BaseSystemWindow
  {
    public static readonly DependencyProperty DefaultOpenHeightProperty;

    private TextBox _header;
    private TextBox _message;
    private TextBox _stack;
    private TextBox _sendResult;
    private Grid _reportPanel;
    private Button _continue;
    private Button _terminate;
    private Button _details;
    private Button _copyToClipboard;
    private Button _help;
    private Button _sendReport;
    private Button _privacyPolicy;

    private bool _sizeCorrection;
    private bool _sizeChangedByClick = true;
    private double _windowHeight;

    static ExceptionWindow()
    {
      DefaultOpenHeightProperty = DependencyProperty.Register("DefaultOpenHeight", typeof(double), typeof(ExceptionWindow),
          new PropertyMetadata(370d));

      DefaultStyleKeyProperty.OverrideMetadata(typeof(ExceptionWindow), new FrameworkPropertyMetadata(typeof(ExceptionWindow)));
    }

    /// <summary>
    /// If details clicked default open height using.
    /// </summary>
    public double DefaultOpenHeight
    {
      get { return (double)GetValue(DefaultOpenHeightProperty); }
      set { SetValue(DefaultOpenHeightProperty, value); }
    }

    /// <summary>
    /// Gets or sets header text.
    /// </summary>
    public string Header { get; set; }

    /// <summary>
    /// Gets or sets exception.
    /// </summary>
    public Exception Exception { get; set; }

    /// <summary>
    /// Gets or sets help url. If not set help button will be hidden.
    /// </summary>
    public string HelpUrl { get; set; }

    /// <summary>
    /// Gets or sets report url. If not set report button will be hidden.
    /// </summary>
    public string ReportUrl { get; set; }

    /// <summary>
    /// Gets or sets privacy policy url. If not set privacy policy button will be hidden.
    /// </summary>
    public string PrivacyPolicyUrl { get; set; }

    /// <summary>
    /// Gets or sets additional application parameters.
    /// </summary>
    public Dictionary<string, string> AdditionalParams { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether true if a report should be send automatically; otherwise false.
    /// </summary>
    public bool AutoSend { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether true if details should be shown by default; otherwise false.
    /// </summary>
    public bool ShowDetails { get; set; }

    /// <summary>
    /// Gets information for copying or sending.
    /// </summary>
    /// <returns>Exception info.</returns>
    public string GetInfo(bool includeExceptionInfo = false) => GetExceptionInfo(GetInfoParams(includeExceptionInfo));

    public override void OnApplyTemplate()
    {
      // Starts the remembered expanded height at the default; ShowHideDetails later keeps the
      // height the user last chose.
      _windowHeight = DefaultOpenHeight;

      _header = GetTemplateChild("PART_Header") as TextBox;
      _header.Text = Header;
      _message = GetTemplateChild("PART_Message") as TextBox;
      // Exception must be set before showing; Header, Message, the buttons and the panels are all
      // required template parts.
      _message.Text = Exception.Message;
      _stack = GetTemplateChild("PART_Stack") as TextBox;
      if (_stack != null)
      {
        // The stack part is optional; without it resize handling stays off and the details button
        // does nothing.
        SizeChanged += OnSizeChanged;
        _stack.Text = Exception.StackTrace;
      }

      _continue = GetTemplateChild("PART_Continue") as Button;
      _continue.Click += (o, e) =>
      {
        Close();
      };
      _terminate = GetTemplateChild("PART_Terminate") as Button;
      _terminate.Click += (o, e) =>
      {
        // Kill ends the process immediately, with no Closing events and no cleanup of any kind.
        Process.GetCurrentProcess().Kill();
      };
      _details = GetTemplateChild("PART_Details") as Button;
      _details.Click += (o, e) =>
      {
        ShowHideDetails();
      };
      _copyToClipboard = GetTemplateChild("PART_CopyToClipboard") as Button;
      _copyToClipboard.Click += CopyToClipboard_Click;

      _help = GetTemplateChild("PART_Help") as Button;
      if (string.IsNullOrWhiteSpace(HelpUrl))
        _help.Visibility = Visibility.Hidden;
      else
        _help.Click += (o, e) => Process.Start(HelpUrl);

      _reportPanel = GetTemplateChild("PART_ReportPanel") as Grid;
      _privacyPolicy = GetTemplateChild("PART_PrivacyPolicy") as Button;
      // The privacy button is only shown when reporting is possible, since it belongs to the
      // report panel.
      if (!string.IsNullOrWhiteSpace(ReportUrl))
      {
        _reportPanel.Visibility = Visibility.Visible;

        if (!string.IsNullOrWhiteSpace(PrivacyPolicyUrl))
        {
          _privacyPolicy.Visibility = Visibility.Visible;
          _privacyPolicy.Click += (o, e) => Process.Start(PrivacyPolicyUrl);
        }
      }

      _sendResult = GetTemplateChild("PART_SendResult") as TextBox;
      _sendReport = GetTemplateChild("PART_SendReport") as Button;
      _sendReport.Click += (o, e) =>
      {
        SendReport();
      };
      // Sends in the middle of template application; SendReport needs _sendResult and _sendReport,
      // so it must run after they are found.
      if (AutoSend)
        SendReport();

      Loaded += OnLoaded;

      base.OnApplyTemplate();
    }

    private void CopyToClipboard_Click(object o, RoutedEventArgs e)
    {
      ClipboardHelper.SetTextSafe(GetExceptionInfo(GetInfoParams()));
    }

    private void ShowHideDetails()
    {
      if (_stack == null)
        return;

      if (_stack.Visibility == Visibility.Collapsed)
      {
        _sizeChangedByClick = true;
        // Opens to the larger of the remembered height and DefaultOpenHeight, e.g. 300 remembered
        // gives 370 by default.
        Height = _windowHeight < DefaultOpenHeight ? DefaultOpenHeight : _windowHeight;
        _stack.Visibility = Visibility.Visible;
        // Fixed stack height for the first layout pass; OnSizeChanged sets it back to NaN (auto)
        // once _sizeCorrection is on.
        _stack.Height = Height - MinHeight;
        UpdateLayout();
        _sizeCorrection = true;
        _sizeChangedByClick = false;
      }
      else
      {
        if (WindowState == WindowState.Maximized)
          WindowState = WindowState.Normal;

        // Remembers the current height for the next expand, minus 16 pixels.
        _windowHeight = RenderSize.Height - 16.0;
        _stack.Visibility = Visibility.Collapsed;
        _sizeChangedByClick = true;
        // MinHeight is the collapsed height measured on Loaded; the flag stops OnSizeChanged
        // reacting to this resize.
        Height = MinHeight;
        _sizeChangedByClick = false;
      }
    }

    private async void SendReport()
    {
      _sendResult.Text = Strings.Common.SendingErrorReport;
      _sendReport.Visibility = Visibility.Hidden;
      _sendResult.Visibility = Visibility.Visible;
      WebClient webClient = new WebClient();
      var parameters = GetInfoParams();

      try
      {
        // On failure the send button comes back so the user can try again; the exception is
        // dropped.
        var responseBytes = await webClient.UploadValuesTaskAsync(ReportUrl, "POST", parameters);
        string result = Encoding.UTF8.GetString(responseBytes);

        _sendResult.Text = $"{Strings.Common.SendErrorReportResult}{result}";
      }
      catch
      {
        _sendReport.Visibility = Visibility.Visible;
        _sendResult.Visibility = Visibility.Hidden;
      }
      finally
      {
        webClient.Dispose();
      }
    }

    /// <summary>
    /// Defaults to including the exception, while public GetInfo defaults to leaving it out.
    /// </summary>
    private NameValueCollection GetInfoParams(bool includeExceptionInfo = true)
    {
      NameValueCollection param = new NameValueCollection();

      if (includeExceptionInfo)
      {
        param.Add("ExceptionMessage", Exception.Message);
        param.Add("ExceptionTrace", Exception.StackTrace);
      }
      param.Add("NetVersion", Environment.Version.ToString());

      var exePath = EnvironmentInfo.GetExePath();
      param.Add("ExePath", exePath);

      param.Add("ExeArguments", EnvironmentInfo.GetExeArgs());
      // Throws if the exe path is null or the file is missing, since GetVersionInfo needs a real
      // file.
      param.Add("ExeVersion", FileVersionInfo.GetVersionInfo(exePath).ProductVersion);

      param.Add("ProcessID", Process.GetCurrentProcess().Id.ToString());

      param.Add("OSVersion", EnvironmentInfo.GetOsVersion());

      if (AdditionalParams != null)
      {
        foreach (var kvp in AdditionalParams)
          param.Add(kvp.Key, kvp.Value);
      }

      return param;
    }

    private string GetExceptionInfo(NameValueCollection parameters)
    {
      StringBuilder builder = new StringBuilder();

      for (int i = 0; i < parameters.Count; i++)
      {
        builder.Append(parameters.GetKey(i));
        builder.AppendLine(":");
        builder.AppendLine(parameters[i]);

        // A blank line separates entries but doesn't follow the last, e.g. "A:\nx\n\nB:\ny\n".
        if (i != parameters.Count - 1)
          builder.AppendLine();
      }

      return builder.ToString();
    }

    // При хэппенинге вида "пользователь двигает мышкой границу окна по вертикали"
    // диалог ошибки начинает мигать - попрятались/показались секции - окно схлопывается и раздвигается, стек вывода исчезает и появляется.
    // Из-за того, что в такой момент возникает бесконечная рекурсия событий SizeChanged + остальные обработчики.
    // Переделал, чтобы событие сдвига границ окна обрабатывалось только если это было сделано пользователем.
    private void OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
      // Only resizes the user makes are handled here; resizes made in code are skipped.
      if (!_sizeChangedByClick)
      {
        _stack.Visibility = RenderSize.Height > MinHeight ? Visibility.Visible : Visibility.Collapsed;

        if (_sizeCorrection && !double.IsNaN(_stack.Height) && _stack.Visibility == Visibility.Visible)
        {
          _stack.Height = double.NaN;
          _sizeCorrection = false;
        }
      }
    }

    private void OnLoaded(object o, RoutedEventArgs e)
    {
      // The loaded, collapsed size becomes the minimum, and the collapsed state and stack
      // visibility test rely on it.
      MinHeight = RenderSize.Height;
      MinWidth = RenderSize.Width;
      _sizeChangedByClick = false;

      if (ShowDetails)
        ShowHideDetails();
    }
  }
}
