namespace Moonlit;

/// <summary>
/// Raised when an argument breaks a rule of the method it is passed to.
/// </summary>
public class MoonlitValidationException : Exception
{
    public MoonlitValidationException(string message) : base(message)
    {
    }
}
