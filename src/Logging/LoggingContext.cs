using System.Text.Json;

namespace Moonlit.Logging;

/// <summary>
/// Serializes with LoggingContext as the declared type, so properties added by derived classes are
/// left out.
/// </summary>
public class LoggingContext
{
    public override string ToString()
    {
        return JsonSerializer.Serialize(this);
    }
}
