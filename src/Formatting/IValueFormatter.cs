/*
 * Formatter contract turning a FormattingContext into a string.
 */
namespace Moonlit.Formatting
{
    public interface IValueFormatter
    {
        string Format(FormattingContext context);
    }

    
}
