namespace Moonlit.RedisClient
{
    /// <summary>
    /// 哈希结构
    /// </summary>
    public class HashItem
    {
        /// <summary>
        /// Leaves Field and Value null until they are set.
        /// </summary>
        public HashItem() { }
        public HashItem(string field, string value)
        {
            Field = field;
            Value = value;
        }
        /// <summary>
        /// 字段名
        /// </summary>
        public string Field { get; set; }
        /// <summary>
        /// 字段值
        /// </summary>
        public string Value { get; set; }
    }
}
