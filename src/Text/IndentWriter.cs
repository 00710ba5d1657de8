/*
 * Wraps another TextWriter and writes a run of spaces, the indent width times the current depth,
 * before the text of each overridden Write and WriteLine call. BeginIndent raises the depth and
 * disposing the returned guard lowers it, so nested using blocks give nested indentation. The
 * prefix is not limited to line starts: with depth 1 and width 4, Write("a") then Write("b") gives
 * four spaces before a and four more before b. Encoding, FormatProvider, Flush, FlushAsync and
 * Close pass straight to the wrapped writer.
 */
using System.Text;

namespace Moonlit.Text
{
    /// <summary>
    /// 带缩进的 <see cref="TextWriter"/>
    /// </summary>
    public class IndentWriter : TextWriter
    {
        /// <summary>
        /// Receives all output; this class keeps no buffer of its own.
        /// </summary>
        private readonly TextWriter _writer;
        /// <summary>
        /// Spaces per depth level; the default is 4.
        /// </summary>
        private readonly int _indent;

        /// <summary>
        /// Current depth, changed only by IndentWriterGaurd; it starts at 0, so no spaces are
        /// written until BeginIndent is called.
        /// </summary>
        private int _indentCount;

        /// <summary>
        /// 带缩进的 <see cref="TextWriter"/>
        /// </summary>
        public IndentWriter(TextWriter writer, int indent = 4)
        {
            _writer = writer;
            _indent = indent;
        }

        /// <summary>
        /// 当重写时，获取输出的字符编码。
        /// </summary>
        public override Encoding Encoding => _writer.Encoding;

        /// <summary>
        /// 开始缩进
        /// </summary>
        public IDisposable BeginIndent() => new IndentWriterGaurd(this);
        /// <summary>
        /// The prefix goes out before the formatted text, so a format string that contains line
        /// breaks indents only its first line.
        /// </summary>
        public override void Write(string format, params object[] arg) { _writer.Write(CreateIndent()); _writer.Write(format, arg); }
        /// <summary>
        /// An empty line still gets the prefix, so blank lines written while indented carry
        /// trailing spaces.
        /// </summary>
        public override void WriteLine() { _writer.Write(CreateIndent()); _writer.WriteLine(); }
        /// <summary>
        /// Prefix length is _indent times _indentCount: with the default width 4 and two open
        /// indents, 8 spaces.
        /// </summary>
        private string CreateIndent() => new string(' ', _indent * _indentCount);
        public override void WriteLine(string format, params object[] arg) { _writer.Write(CreateIndent()); _writer.WriteLine(format, arg); }
        public override void WriteLine(string format, object arg0) { _writer.Write(CreateIndent()); _writer.WriteLine(format, arg0); }
        public override void WriteLine(string format, object arg0, object arg1) { _writer.Write(CreateIndent()); _writer.WriteLine(format, arg0, arg1); }
        public override void WriteLine(string format, object arg0, object arg1, object arg2) { _writer.Write(CreateIndent()); _writer.WriteLine(format, arg0, arg1, arg2); }
        /// <summary>
        /// Closing this writer also closes the wrapped writer.
        /// </summary>
        public override void Close() => _writer.Close();
        public override void Write(int value) { _writer.Write(CreateIndent()); _writer.Write(value); }
        public override void Flush() => _writer.Flush();
        public override Task FlushAsync() => _writer.FlushAsync();
        /// <summary>
        /// The string passes through unchanged, so line breaks inside it are not followed by
        /// indentation.
        /// </summary>
        public override void WriteLine(string value) { _writer.Write(CreateIndent()); _writer.WriteLine(value); }
        public override void WriteLine(char value) { _writer.Write(CreateIndent()); _writer.WriteLine(value); }
        public override void WriteLine(char[] buffer) { _writer.Write(CreateIndent()); _writer.WriteLine(buffer); }
        public override void WriteLine(char[] buffer, int index, int count) { _writer.Write(CreateIndent()); _writer.WriteLine(buffer, index, count); }
        public override void WriteLine(decimal value) { _writer.Write(CreateIndent()); _writer.WriteLine(value); }
        public override void WriteLine(double value) { _writer.Write(CreateIndent()); _writer.WriteLine(value); }
        public override void WriteLine(float value) { _writer.Write(CreateIndent()); _writer.WriteLine(value); }
        public override void WriteLine(int value) { _writer.Write(CreateIndent()); _writer.WriteLine(value); }
        public override void WriteLine(long value) { _writer.Write(CreateIndent()); _writer.WriteLine(value); }
        public override void WriteLine(uint value) { _writer.Write(CreateIndent()); _writer.WriteLine(value); }
        public override void WriteLine(ulong value) { _writer.Write(CreateIndent()); _writer.WriteLine(value); }
        public override void WriteLine(object value) { _writer.Write(CreateIndent()); _writer.WriteLine(value); }
        public override void WriteLine(bool value) { _writer.Write(CreateIndent()); _writer.WriteLine(value); }
        public override void Write(bool value) { _writer.Write(CreateIndent()); _writer.Write(value); }
        /// <summary>
        /// Each separately written character gets its own prefix, so writing text one char at a
        /// time puts spaces between every character.
        /// </summary>
        public override void Write(char value) { _writer.Write(CreateIndent()); _writer.Write(value); }
        public override void Write(char[] buffer) { _writer.Write(CreateIndent()); _writer.Write(buffer); }
        public override void Write(decimal value) { _writer.Write(CreateIndent()); _writer.Write(value); }
        public override void Write(double value) { _writer.Write(CreateIndent()); _writer.Write(value); }
        public override void Write(char[] buffer, int index, int count) { _writer.Write(CreateIndent()); _writer.Write(buffer, index, count); }
        public override void Write(float value) { _writer.Write(CreateIndent()); _writer.Write(value); }
        public override void Write(long value) { _writer.Write(CreateIndent()); _writer.Write(value); }
        public override void Write(object value) { _writer.Write(CreateIndent()); _writer.Write(value); }
        public override void Write(string format, object arg0) { _writer.Write(CreateIndent()); _writer.Write(format, arg0); }
        public override void Write(string format, object arg0, object arg1) { _writer.Write(CreateIndent()); _writer.Write(format, arg0, arg1); }
        public override void Write(string format, object arg0, object arg1, object arg2) { _writer.Write(CreateIndent()); _writer.Write(format, arg0, arg1, arg2); }
        public override void Write(string value) { _writer.Write(CreateIndent()); _writer.Write(value); }
        public override void Write(uint value) { _writer.Write(CreateIndent()); _writer.Write(value); }
        public override void Write(ulong value) { _writer.Write(CreateIndent()); _writer.Write(value); }
        /// <summary>
        /// Reports the wrapped writer's provider, which is the one that actually formats the values
        /// passed on.
        /// </summary>
        public override IFormatProvider FormatProvider => _writer.FormatProvider;

        /// <summary>
        /// Created by BeginIndent: its constructor raises the owner's depth at once and Dispose
        /// lowers it again, so writes made after the using block ends go back to the outer depth.
        /// </summary>
        private class IndentWriterGaurd : IDisposable
        {
            private readonly IndentWriter _indentWriter;

            public IndentWriterGaurd(IndentWriter indentWriter)
            {
                _indentWriter = indentWriter;
                _indentWriter._indentCount++;
            }
            public void Dispose()
            {
                _indentWriter._indentCount--;
            }
        }
    }
}
