/*
 * Factory contract producing an IValueFormatter for a given reflected property.
 */
using System.Reflection;

namespace Moonlit.Formatting
{

    public interface ITypeValueFormatterFactory
    {
        IValueFormatter CreateValueFormatter(PropertyInfo propertyInfo);  
    }
}
