namespace Moonlit;

/// <summary>
/// Raised when something the code relies on is missing, as by GuardValidator.NotNull.
/// </summary>
public class MoonlitFaultException : Exception
{
    public MoonlitFaultException(string message) : base(message)
    {
    }
}
