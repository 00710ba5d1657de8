/*
 * Internal sealed attribute storing one nullable context byte for classes, structs, methods,
 * interfaces or delegates; single use, not inherited.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(
        AttributeTargets.Class |
        AttributeTargets.Struct |
        AttributeTargets.Method |
        AttributeTargets.Interface |
        AttributeTargets.Delegate,
        AllowMultiple = false,
        Inherited = false)]
    internal sealed partial class NullableContextAttribute : Attribute
    {
        public readonly Byte Flag;

        public NullableContextAttribute(Byte flag)
        {
            Flag = flag;
        }
    }
}
