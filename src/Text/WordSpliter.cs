/*
 * Pairs a character with an Include flag; Start and End are separate shared instances with default
 * values, told apart only by reference.
 */
namespace Moonlit.Text;

/// <summary>
/// 单词分隔器
/// </summary>
public class WordSpliter
{
    public char Character { get; set; }
    public bool Include { get; set; }

    public static WordSpliter End { get; private set; } = new WordSpliter();

    public static WordSpliter Start { get; private set; } = new WordSpliter();
    public WordSpliter() { }
    public WordSpliter(char character, bool include)
    {
        Character = character;
        Include = include;
    }
}
