using System.Linq.Expressions;

namespace RENNOTIA.Valtelix.Application.Extensions
{
    /// <summary>
    /// Helpers for building filter predicates step by step.
    /// </summary>
    public static class ExpressionExtensions
    {
        /// <summary>
        /// Joins two predicates with AND. The right predicate is rewritten onto the left one's
        /// parameter, so the result is one plain lambda that a SQL visitor can translate.
        /// </summary>
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
        {
            var parameter = left.Parameters[0];
            var rightBody = new ParameterReplacer(right.Parameters[0], parameter).Visit(right.Body);
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(left.Body, rightBody), parameter);
        }

        /// <summary>
        /// The predicate read on another type: each member of its parameter becomes the other type's member of that
        /// name, so a predicate on a DTO filters its entity. Null stays null.
        /// </summary>
        public static Expression<Func<TTo, bool>>? OnType<TFrom, TTo>(this Expression<Func<TFrom, bool>>? predicate)
        {
            if (predicate == null) return null;
            var parameter = Expression.Parameter(typeof(TTo), predicate.Parameters[0].Name);
            return Expression.Lambda<Func<TTo, bool>>(new MemberReplacer(predicate.Parameters[0], parameter).Visit(predicate.Body), parameter);
        }

        private sealed class MemberReplacer(ParameterExpression from, ParameterExpression to) : ExpressionVisitor
        {
            protected override Expression VisitMember(MemberExpression node) =>
                node.Expression == from ? Expression.PropertyOrField(to, node.Member.Name) : base.VisitMember(node);
        }

        private sealed class ParameterReplacer(ParameterExpression from, ParameterExpression to) : ExpressionVisitor
        {
            protected override Expression VisitParameter(ParameterExpression node) => node == from ? to : base.VisitParameter(node);
        }
    }
}
