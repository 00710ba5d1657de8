/*
 * Tests for text helpers: splitting identifiers at case changes, dropping blank strings, ending
 * directory names with one slash, an indenting writer, and plurals of words and types.
 */
using Moonlit.Services.Spelling;
using Moonlit.Text;
using Moonlit.Text.Extensions;
using Xunit;

namespace Moonlit.Tests;

public class TextTests
{
    [Fact]
    public void CamelEnumerator_SplitsWords()
    {
        Assert.Equal(new[] { "Order", "Item", "Id" }, new CamelEnumerator("OrderItemId", 1));
        // A run of capitals splits before the last capital that starts the next word, so XML and
        // Parser; a word given after the number, like Web, is split off even inside one
        // capitalised word.
        Assert.Equal(new[] { "XML", "Parser" }, new CamelEnumerator("XMLParser", 1));
        Assert.Equal(new[] { "Id", "Card", "No" }, new CamelEnumerator("IdCardNo", 1));
        Assert.Equal(new[] { "Web", "site", "Url" }, new CamelEnumerator("WebsiteUrl", 1, "Web"));
        Assert.Equal(new[] { "IdCard", "No" }, new CamelEnumerator("IdCardNo", 3));
        Assert.Empty(new CamelEnumerator("", 1));
    }

    [Fact]
    public void Trim_DropsBlankStrings_InPlaceOrInACopy()
    {
        var list = new List<string> { "a", "", " ", "b" };
        IEnumerable<string> sequence = new[] { "a", "", "  ", "b" };

        // On a List, Trim removes blanks in place; on an IEnumerable it returns a new sequence.
        // Whitespace-only strings count as blank.
        list.Trim();

        Assert.Equal(new[] { "a", "b" }, list);
        Assert.Equal(new[] { "a", "b" }, StringListExtension.Trim(sequence));
    }

    [Fact]
    public void CompleteDirectoryName_EndsWithOneSlash()
    {
        Assert.Equal("a/b/", FileSystemNameHelper.CompleteDirectoryName("a/b"));
        Assert.Equal("a/b/", FileSystemNameHelper.CompleteDirectoryName("a/b/"));
    }

    [Fact]
    public void IndentWriter_IndentsPerNestedScope()
    {
        var text = new StringWriter { NewLine = "\n" };
        // With 2, each nested BeginIndent adds two spaces to lines written inside it, and
        // disposing the scope takes them away.
        var writer = new IndentWriter(text, 2);

        writer.WriteLine("a");
        using (writer.BeginIndent())
        {
            writer.WriteLine("b");
            using (writer.BeginIndent())
                writer.WriteLine(1);
        }
        writer.Write("c");

        Assert.Equal("a\n  b\n    1\nc", text.ToString());
    }

    [Fact]
    public void ToPlural_OfAWordAndOfACollectionType()
    {
        var spelling = new Spelling();

        Assert.Equal("Orders", spelling.ToPlural("Order"));
        // A List<Item> is pluralised by its element type, giving the same as Item alone.
        Assert.Equal("Items", spelling.ToPlural(typeof(List<Item>)));
        Assert.Equal("Items", spelling.ToPlural(typeof(Item)));
    }
}
