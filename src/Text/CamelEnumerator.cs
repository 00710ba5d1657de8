/*
 * Splits camel-case text into words lazily: a piece is cut off as soon as it equals one of the
 * given words, or, once it is longer than the minimum length, where case changes; whatever remains
 * is yielded last, and null or empty text yields nothing.
 */
using System.Collections;

namespace Moonlit.Text
{
    /// <summary>
    /// 驼峰连接词枚举器
    /// </summary>
    public class CamelEnumerator : IEnumerable<string>
    {
        private readonly string _text;
        private readonly int _minWordLength;
        private readonly string[] _words;

        /// <summary>
        /// 驼峰连接词枚举器
        /// </summary>
        /// <param name="text">连接的字符词条</param>
        /// <param name="minWordLength">最小词条字符数量</param>
        /// <param name="words">保留与连接词条</param>
        public CamelEnumerator(string text, int minWordLength, params string[] words)
        {
            _text = text;
            _minWordLength = minWordLength;
            _words = words;
        }

        /// <summary>
        /// 枚举
        /// </summary>
        public IEnumerator<string> GetEnumerator()
        {
            if (string.IsNullOrEmpty(_text))
                yield break;
            var start = 0;
            var end = 0;
            var upper = 0;
            for (var i = 0; i < _text.Length; i++)
            {
                var c = _text[i];
                end = i;
                upper += char.IsUpper(c) == false ? 0 : 1;
                // The candidate excludes the current character, so a listed word is recognised one
                // character after it ends.
                var w = _text.Substring(start, end - start);
                if (_words.Any(x => x == w))
                {
                    yield return w;
                    start = end;
                    // Setting i to start - 1 makes the loop revisit the current character as the
                    // first of the next piece, which is why upper is reset.
                    i = start - 1;
                    upper = 0;
                }
                if ((end - start) > _minWordLength)
                {
                    var current = (end - start) + 1;
                    // An uppercase character after a mixed piece starts a new word: with minimum
                    // 1, fooBar cuts foo at B.
                    if (upper != current && char.IsUpper(c))
                    {
                        yield return _text.Substring(start, end - start);
                        start = end;
                        i = start - 1;
                        upper = 0;
                    }
                    else if ((upper + 1) == current && char.IsLower(c))
                    {
                        // An all-uppercase run followed by lowercase gives its last capital to the
                        // next word: HTMLParser yields HTML at the a, restarts at P and ends with
                        // Parser.
                        yield return _text.Substring(start, (end - start) - 1);
                        start = end - 1;
                        i = start - 1;
                        upper = 0;
                    }
                }
            }

            yield return _text.Substring(start, _text.Length - start);
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
