using System;
using System.Linq.Expressions;

namespace Moonlit.Linq.Expressions;

/// <summary>
/// Writes one property of one type through an expression compiled once, in the constructor.
/// </summary>
public class DynamicPropertySetAccessor
{
    private readonly Action<object, object> _setter;

    public DynamicPropertySetAccessor(Type type, string propertyName)
    {
        var target = Expression.Parameter(typeof(object), "target");
        var value = Expression.Parameter(typeof(object), "value");
        var property = Expression.Property(Expression.Convert(target, type), propertyName);
        _setter = Expression.Lambda<Action<object, object>>(Expression.Assign(property, Expression.Convert(value, property.Type)), target, value).Compile();
    }

    public void SetValue(object target, object value) => _setter(target, value);
}
