namespace Moonlit.Formatting
{
    /// <summary>
    /// Describes the value an <see cref="IValueFormatter"/> turns into text.
    /// </summary>
    public class FormattingContext
    {
    }
}
