/*
 * Enum with two date-time format choices: Normal and OnlyChar.
 */
namespace Moonlit.Utility
{
    public enum DateTimeFormat
    {
        Normal,
        OnlyChar
    }
}
