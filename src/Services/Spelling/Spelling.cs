namespace Moonlit.Services.Spelling
{
    /// <summary>
    /// 单词拼写对象
    /// </summary>
    public class Spelling : ISpelling
    {
        /// <summary>
        /// 转换 word 为 复数形式
        /// </summary>
        public string ToPlural(string word) => word + "s";
    }
}
