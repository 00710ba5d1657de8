/*
 * Same shape as ITypeValueFormatterFactory: builds an IValueFormatter per PropertyInfo.
 */
using System.Reflection;

namespace Moonlit.Formatting
{
    public interface IValueFormatterFactory
    {
        IValueFormatter CreateValueFormatter(PropertyInfo propertyInfo);  

    }


}
