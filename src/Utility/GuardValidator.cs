/*
 * Throws MoonlitFaultException with a "Not found" message when the given object is null.
 */
namespace Moonlit.Utility
{
    public class GuardValidator
    {
        public static void NotNull(object obj,string tip)
        {
            if (obj == null)
            {
                throw new MoonlitFaultException("Not found " + tip);
            }
        }
    }
}
