namespace Moonlit.Modular
{
    /// <summary>
    /// 开启程序集内组件扫描
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
    public sealed class ComponentScanAttribute : Attribute
    {
    }
}
