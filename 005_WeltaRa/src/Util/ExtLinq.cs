using System;
using System.Linq.Expressions;

namespace WeltaRa.Util
{
    /// <summary>
    /// 查询条件表达式拼接
    /// </summary>
    public static class ExtLinq
    {
        /// <summary>
        /// 恒真条件
        /// </summary>
        public static Expression<Func<T, bool>> True<T>()
        {
            return m => true;
        }

        /// <summary>
        /// 并且: the right lambda's parameter is replaced by the left one's, so the result is one
        /// lambda that a query provider can translate.
        /// </summary>
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
        {
            var body = new ParameterReplacer(right.Parameters[0], left.Parameters[0]).Visit(right.Body);
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(left.Body, body), left.Parameters);
        }

        private class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression _from;
            private readonly ParameterExpression _to;

            public ParameterReplacer(ParameterExpression from, ParameterExpression to)
            {
                _from = from;
                _to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                return node == _from ? _to : base.VisitParameter(node);
            }
        }
    }
}
