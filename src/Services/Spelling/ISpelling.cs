/*
 * Spelling contract returning the plural form of a word.
 */
namespace Moonlit.Services.Spelling;

public interface ISpelling
{
    string ToPlural(string word);
}
