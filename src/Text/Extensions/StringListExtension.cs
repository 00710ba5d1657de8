namespace Moonlit.Text.Extensions
{
    /// <summary>
    /// 扩展方法
    /// </summary>
    public static class StringListExtension
    {
        /// <summary>
        /// 移除集合中的空字符串
        /// </summary>
        public static void Trim(this List<string> target)
        {
            // Walks backwards so RemoveAt does not shift unvisited items. Whitespace-only entries
            // are removed; a null entry throws.
            for (var i = target.Count - 1; i >= 0; i--)
                if (target[i].Trim().Length == 0)
                    target.RemoveAt(i);
        }

        /// <summary>
        /// 复制集合中的字符串到新列表
        /// </summary>
        public static List<string> Trim(IEnumerable<string> target)
        {
            // Copies the items that are not blank, by the same test as the List overload.
            var result = new List<string>();

            foreach (var item in target)
                if (item.Trim().Length != 0)
                    result.Add(item);

            return result;
        }
    }
}
