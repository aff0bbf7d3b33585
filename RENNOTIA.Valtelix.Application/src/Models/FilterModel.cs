/*
 * Defines filter, sort and paging inputs and builds LINQ predicates from CriteriaModel lists.
 * DynamicFilter hands the criteria to Filter, which starts from an always-true lambda. For each
 * criterion it reads the named property of T, compares it with the criterion's value through
 * GetBinaryExpression, and ANDs the result onto the running predicate. An empty list leaves x =>
 * true, so no rows are removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Utils;

namespace RENNOTIA.Valtelix.Application.Models;

public class FilterModel
{
    public string Filter { get; set; }
    public string Sort { get; set; }
    /// <summary>
    /// Starts at -1 unless a page number is assigned.
    /// </summary>
    public int PageNo { get; set; } = -1;
}
public class ExportExcelModel
{
    public string Filter { get; set; }
    public string Sort { get; set; }
    public string Columns { get; set; }
}
public class CriteriaFilterModel
{
    public string Sort { get; set; }
    public List<CriteriaModel> Criteria { get; set; } = new ();
    public int PageNo { get; set; } = -1;
}
public class CriteriaModel
{
    public string FieldName { get; set; }
    public Operator Operator { get; set; }
    public object FieldValue { get; set; }
}
public static class FilterExtension
{
    public static IQueryable<T> DynamicFilter<T>(this IQueryable<T> iQueryable, IEnumerable<CriteriaModel> criteria)
    {
        return iQueryable.Where(Filter<T>(criteria));
    }
    public static Expression<Func<T, bool>> Filter<T>(IEnumerable<CriteriaModel> criteria)
    {
        Expression<Func<T, bool>> query = x => true;

        foreach (var c in criteria)
        {
            var parameter = Expression.Parameter(typeof(T));

            // Expression.Property throws when T has no property with this name.
            var member = Expression.Property(parameter, c.FieldName.ToStringEmpty());
            // The constant takes the runtime type of FieldValue, and the comparison needs it to
            // match the property type. For example, an int value compared against a long property
            // makes the comparison throw InvalidOperationException.
            var constant = Expression.Constant(c.FieldValue);

            var binaryExpression = GetBinaryExpression(c.Operator, member, constant);
            var lambdaExpr = Expression.Lambda<Func<T, bool>>(binaryExpression, parameter);

            var xParameter = Expression.Parameter(typeof(T), "x");
            // Each pass wraps the previous predicate and the new lambda in Invoke nodes under a
            // fresh x. Two criteria therefore give x => Invoke(q1, x) && Invoke(c2, x), where q1
            // is x => Invoke(true-lambda, x) && Invoke(c1, x).
            query = Expression.Lambda<Func<T, bool>>(Expression.AndAlso(Expression.Invoke(query, xParameter), Expression.Invoke(lambdaExpr, xParameter)), xParameter);
        }

        return query;
    }

    /// <summary>
    /// Equal, NotEqual and the four ordering operators compare the member with the constant. For
    /// example, GreaterThan on Qty with the value 5 gives Qty &gt; 5.
    /// </summary>
    private static BinaryExpression GetBinaryExpression(Operator comparison, Expression member, Expression constant)
    {
        return comparison switch
        {
            Operator.Contain => Expression.Equal(member, member),
            Operator.StartsWith => Expression.Equal(member, member),
            Operator.EndsWith => Expression.Equal(member, member),
            Operator.IsNull => Expression.Equal(member, member),
            Operator.IsNotNull => Expression.Equal(member, member),
            Operator.Equal => Expression.Equal(member, constant),
            Operator.NotEqual => Expression.NotEqual(member, constant),
            Operator.LessThan => Expression.LessThan(member, constant),
            Operator.LessThanOrEqualTo => Expression.LessThanOrEqual(member, constant),
            Operator.GreaterThan => Expression.GreaterThan(member, constant),
            Operator.GreaterThanOrEqualTo => Expression.GreaterThanOrEqual(member, constant),
            _ => Expression.Equal(member, member)
        };
    }
}
