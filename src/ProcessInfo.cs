namespace Moonlit
{
    /// <summary>
    /// Handler for process change notifications.
    /// </summary>
    public delegate void ProcessChangedEventHandler(ProcessChangedEventArgs e);
}
