/*
 * Internal sealed attribute recording nullable flags as a byte array, once per target and not
 * inherited, on the targets its AttributeUsage lists.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(
        AttributeTargets.Class |
        AttributeTargets.Property |
        AttributeTargets.Field |
        AttributeTargets.Event |
        AttributeTargets.Parameter |
        AttributeTargets.ReturnValue |
        AttributeTargets.GenericParameter,
        AllowMultiple = false,
        Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
        public readonly Byte[] NullableFlags;

        /// <summary>
        /// Wraps the single flag in a one-element array so NullableFlags is still an array.
        /// </summary>
        public NullableAttribute(Byte flag)
        {
            NullableFlags = new Byte[] { flag };
        }

        /// <summary>
        /// Stores the caller's array reference directly, including null, without copying it.
        /// </summary>
        public NullableAttribute(Byte[] flags)
            => NullableFlags = flags;
    }
}
