namespace Moonlit
{
    /// <summary>
    /// Handler for process change notifications.
    /// </summary>
    public delegate void ProcessChangedEventHandler(ProcessChangedEventArgs e);

    /// <summary>
    /// Arguments of a process change notification.
    /// </summary>
    public class ProcessChangedEventArgs : EventArgs
    {
    }
}
