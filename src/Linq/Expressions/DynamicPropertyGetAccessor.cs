using System;
using System.Linq.Expressions;

namespace Moonlit.Linq.Expressions;

/// <summary>
/// Reads one property of one type through an expression compiled once, in the constructor.
/// </summary>
public class DynamicPropertyGetAccessor
{
    private readonly Func<object, object> _getter;

    public DynamicPropertyGetAccessor(Type type, string propertyName)
    {
        var target = Expression.Parameter(typeof(object), "target");
        var property = Expression.Property(Expression.Convert(target, type), propertyName);
        _getter = Expression.Lambda<Func<object, object>>(Expression.Convert(property, typeof(object)), target).Compile();
    }

    public object GetValue(object target) => _getter(target);
}
