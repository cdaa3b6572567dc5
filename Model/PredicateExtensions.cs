/*
 * Combines LINQ predicates. Each And or Or call invokes the right lambda with the left lambda's
 * parameters and joins that call to the left body, so the chain stays a one-parameter lambda.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Model
{
    /// <summary>
    /// Builds query conditions step by step (SESReportToCPTEdit, CCPUpload): True/False to start, And/Or to add one.
    /// </summary>
    public static class PredicateExtensions
    {
        public static Expression<Func<T, bool>> True<T>() { return x => true; }

        public static Expression<Func<T, bool>> False<T>() { return x => false; }

        /// <summary>
        /// Seed with True&lt;T&gt;, since true &amp;&amp; a equals a. For example,
        /// True&lt;T&gt;().And(x =&gt; a).And(x =&gt; b) gives x =&gt; true &amp;&amp; a &amp;&amp;
        /// b. A null left throws when its Parameters are read.
        /// </summary>
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
        {
            var body = Expression.Invoke(right, left.Parameters.Cast<Expression>());
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(left.Body, body), left.Parameters);
        }

        /// <summary>
        /// Seed with False&lt;T&gt;, since false || a equals a; an Or chain with no added terms
        /// matches nothing.
        /// </summary>
        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
        {
            var body = Expression.Invoke(right, left.Parameters.Cast<Expression>());
            return Expression.Lambda<Func<T, bool>>(Expression.OrElse(left.Body, body), left.Parameters);
        }
    }
}
