/*
 * Internal sealed attribute applied once per module, storing an integer Version set through its
 * constructor.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(
       AttributeTargets.Module,
       AllowMultiple = false,
       Inherited = false)]
    internal sealed partial class RefSafetyRulesAttribute : Attribute
    {
        public readonly int Version;

        public RefSafetyRulesAttribute(int version)
        {
            Version = version;
        }
    }
}
