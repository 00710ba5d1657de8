using System.Text.Json;

namespace Moonlit.Logging;

/// <summary>
/// Serializes with the runtime type, so properties added by derived classes are included.
/// </summary>
public class LoggingContext
{
    public override string ToString()
    {
        return JsonSerializer.Serialize(this, GetType());
    }
}
