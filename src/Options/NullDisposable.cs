namespace Moonlit.Options
{
    /// <summary>
    /// Handle with nothing to release; Dispose does nothing.
    /// </summary>
    public class NullDisposable : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
