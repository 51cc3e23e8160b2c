namespace Velnetro.Components.View
{
    /// <summary>
    /// The input box a MessageBoxWindow shows under its message: none, one line or several.
    /// </summary>
    public enum MessageBoxInputType
    {
        None,
        SingleLine,
        MultiLine
    }
}
