/*
 * Builds LINQ expression trees at run time from property names and merges predicates for
 * IQueryable filtering. In and Equals each make a one-parameter lambda over a named property or
 * field. GetMemberInfo finds the member a lambda body reads, and WhereOR merges predicates into
 * one OR filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Moonlit.Linq.Expressions;

public static class ExpressionUtility
{
    public static Expression<Func<T, bool>> In<T, TValue>(string propertyName, List<TValue> values)
    {
        ParameterExpression parameter = Expression.Parameter(typeof(T), "it");
        Expression left = Expression.PropertyOrField(parameter, propertyName);
        // The list constant is the call target, so the lambda body reads
        // values.Contains(it.Property).
        MethodInfo method = typeof(List<TValue>).GetTypeInfo().GetMethod("Contains")!;
        return Expression.Lambda<Func<T, bool>>(Expression.Call(Expression.Constant(values), method, left), parameter);
    }
    public static Expression<Func<T, bool>> Equals<T, TValue>(string propertyName, TValue value)
    {
        ParameterExpression parameter = Expression.Parameter(typeof(T), "it");
        return Expression.Lambda<Func<T, bool>>(Expression.Equal(Expression.PropertyOrField(parameter, propertyName), Expression.Constant(value)), parameter);
    }

    public static MemberInfo GetMemberInfo(Expression property)
    {
        // Unwrapping a UnaryExpression lets a converted body such as x => (object)x.Id still
        // resolve to the member Id.
        if (property is UnaryExpression)
            return GetMemberInfo(((UnaryExpression)property).Operand);
        else if (property is MemberExpression)
            return ((MemberExpression)property).Member;
        else
            throw new NotSupportedException($"unsupport expression {property.NodeType}");
    }

    public static IQueryable<T> WhereOR<T>(this IQueryable<T> source, params Expression<Func<T, bool>>[] predicates)
    {
        if (source == null)
        {
            throw new ArgumentNullException(nameof(source));
        }
        if (predicates == null)
        {
            throw new ArgumentNullException(nameof(predicates));
        }
        if (predicates.Length == 0)
        {
            // With no predicates, no row matches.
            return source.Where(x => false);
        }
        if (predicates.Length == 1)
        {
            return source.Where(predicates[0]);
        }
        var parameter = Expression.Parameter(typeof(T), "x");
        // Each predicate is invoked on one shared parameter. For p1, p2 and p3 the body becomes
        // (p1(x) || p2(x)) || p3(x), evaluated left to right with short-circuiting.
        Expression combined = Expression.Invoke(predicates[0], parameter);
        for (int i = 1; i < predicates.Length; i++)
        {
            combined = Expression.OrElse(combined, Expression.Invoke(predicates[i], parameter));
        }
        var lambda = Expression.Lambda<Func<T, bool>>(combined, parameter);
        return source.Where(lambda);
    }
}
