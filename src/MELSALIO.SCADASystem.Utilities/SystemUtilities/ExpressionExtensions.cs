namespace JaldeMex.SCADASystem
{
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;

    /// <summary>
    /// Visitors that find, strip or collect the Count, Skip, Take, Where and OrderBy calls of a
    /// LINQ query expression tree.
    /// </summary>
    public static class ExpressionExtensions
    {
        /// <summary>
        /// Follows only each call's source, Arguments[0]. Outer calls are seen first, so the Count
        /// kept is the last one reached down the chain.
        /// </summary>
        internal class InnermostCountFinder : ExpressionVisitor
        {
            private MethodCallExpression innermostCountExpression;

            public MethodCallExpression GetInnermostCount(Expression expression)
            {
                this.Visit(expression);
                return this.innermostCountExpression;
            }

            protected override Expression VisitMethodCall(MethodCallExpression expression)
            {
                // Matches by name alone, so any method called Count counts.
                if (expression.Method.Name == "Count")
                {
                    this.innermostCountExpression = expression;
                }

                // Count calls inside lambdas or in other arguments are not searched. A call with
                // no arguments makes Arguments[0] throw.
                this.Visit(expression.Arguments[0]);
                return expression;
            }
        }
        
        internal class SkipProcessor : ExpressionVisitor
        {
            public MethodCallExpression SkipExpression { get; private set; }

            /// <summary>
            /// Returns the tree with the first Skip reached from the top, the outermost, removed.
            /// Any Skip beneath it stays.
            /// </summary>
            public Expression GetInnermostSkip(Expression expression)
            {
                return this.Visit(expression);
            }

            protected override Expression VisitMethodCall(MethodCallExpression expression)
            {
                if (expression.Method.Name != "Skip")
                {
                    return base.VisitMethodCall(expression);
                }

                this.SkipExpression = expression;

                // The source replaces the call, which drops the Skip; the source itself is not
                // visited further.
                return expression.Arguments[0];
            }
        }

        internal class DynamicGetMemberProcessor : ExpressionVisitor
        {
            private string innerMostDynamicName;

            public string GetInnerMostDynamicName(Expression expression)
            {
                this.Visit(expression);
                return this.innerMostDynamicName;
            }

            protected override Expression VisitDynamic(DynamicExpression node)
            {
                // The name is recorded before the arguments are visited. For e.A.B the inner A
                // wins, and in e.A == e.B the right-hand B overwrites A.
                var memberBinder = node.Binder as GetMemberBinder;
                if (memberBinder != null)
                {
                    this.innerMostDynamicName = memberBinder.Name;
                }
                
                return base.VisitDynamic(node);
            }
        }

        internal class TakeProcessor : ExpressionVisitor
        {
            public MethodCallExpression InnermostTakeExpression { get; private set; }

            public Expression GetInnermostTake(Expression expression)
            {
                return this.Visit(expression);
            }

            /// <summary>
            /// Like SkipProcessor, this removes the first Take reached from the top and leaves any
            /// Take below it.
            /// </summary>
            protected override Expression VisitMethodCall(MethodCallExpression expression)
            {
                if (expression.Method.Name != "Take")
                {
                    return base.VisitMethodCall(expression);
                }

                this.InnermostTakeExpression = expression;

                return expression.Arguments[0];
            }
        }

        internal class WhereProcessor : ExpressionVisitor
        {
            public WhereProcessor()
            {
                this.WhereLambdas = new List<LambdaExpression>();
            }

            public List<LambdaExpression> WhereLambdas { get; private set; }

            public Expression GetFilter(Expression expression)
            {
                return this.Visit(expression);
            }

            protected override Expression VisitMethodCall(MethodCallExpression expression)
            {
                // Any other method is rebuilt by the base visitor, which also visits its lambda
                // arguments.
                if (new[] { "Where" }.Contains(expression.Method.Name) == false)
                {
                    return base.VisitMethodCall(expression);
                }

                // Expects a quoted lambda, as Queryable.Where builds; a plain delegate argument
                // makes the casts throw InvalidCastException. Inserting at the front keeps call
                // order, so src.Where(a).Where(b) gives [a, b].
                this.WhereLambdas.Insert(0, (LambdaExpression)((UnaryExpression)expression.Arguments[1]).Operand);

                // Recursion continues through the source, so every chained Where is collected and
                // stripped.
                Expression child = expression.Arguments[0];
                return this.Visit(child);
            }
        }

        internal class SortProcessor : ExpressionVisitor
        {
            public SortProcessor()
            {
                this.SortDescriptors = new List<SortDescriptor>();
            }

            public List<SortDescriptor> SortDescriptors { get; private set; }

            public Expression GetSort(Expression expression)
            {
                return this.Visit(expression);
            }

            protected override Expression VisitMethodCall(MethodCallExpression expression)
            {
                if (
                    new[] { "OrderBy", "OrderByDescending", "ThenBy", "ThenByDescending" }.Contains(
                        expression.Method.Name) == false)
                {
                    return base.VisitMethodCall(expression);
                }

                // Descending variants set Ascending to false; OrderBy and ThenBy set it to true.
                var sortDescriptor = new SortDescriptor
                                         {
                                           Ascending = expression.Method.Name.Contains("Descending") == false,
                                           ColumnLambda = (LambdaExpression)((UnaryExpression)expression.Arguments[1]).Operand
                                         };

                // The outermost call is visited first, so inserting at the front leaves the
                // primary key first. For example, OrderBy(a).ThenBy(b) gives [a, b].
                this.SortDescriptors.Insert(0, sortDescriptor);

                Expression child = expression.Arguments[0];
                return this.Visit(child);
            }

            public struct SortDescriptor
            {
                /// <summary>
                /// Gets or sets the column lambda.
                /// </summary>
                public LambdaExpression ColumnLambda;

                /// <summary>
                /// Gets or sets a value indicating whether [ascending order].
                /// </summary>
                /// <value>
                ///   <c>true</c> if [ascending order]; otherwise, <c>false</c>.
                /// </value>
                public bool Ascending;
            }
        }

        /// <summary>
        /// Determines wether there is a count in the specified expression.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <returns>True if there is a count, false otherwise.</returns>
        public static bool IsCount(this Expression expression)
        {
            var processor = new InnermostCountFinder();
            var innermostCount = processor.GetInnermostCount(expression);
            return innermostCount != null;
        }

        /// <summary>
        /// Gets the Skip value. If there is no Skip then 0 is set for skipCount.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <param name="skipCount">The skip count.</param>
        /// <returns>The expression without the skip.</returns>
        public static Expression GetSkipValue(this Expression expression, out int skipCount)
        {
            var processor = new SkipProcessor();
            expression = processor.GetInnermostSkip(expression);

            skipCount = 0;
            if (processor.SkipExpression != null)
            {
                // Skip's count must be a ConstantExpression of int. A captured variable arrives as
                // a member access, and the cast throws.
                skipCount = (int)((ConstantExpression)processor.SkipExpression.Arguments[1]).Value;
            }

            return expression;
        }

        /// <summary>
        /// Gets the take value.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <param name="takeCount">The take count.</param>
        /// <returns>The new expression without the take.</returns>
        public static Expression GetTakeValue(this Expression expression, out int takeCount)
        {
            var processor = new TakeProcessor();
            var newExpression = processor.GetInnermostTake(expression);

            // Default take = 305 = size of largest record
            takeCount = 305;
            if (processor.InnermostTakeExpression != null)
            {
                // Take's count is read as a constant int in the same way as Skip's.
                takeCount = (int)((ConstantExpression)processor.InnermostTakeExpression.Arguments[1]).Value;
            }

            return newExpression;
        }

        /// <summary>
        /// Gets the sort values.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <param name="columnAscendingCallback">The column ascending callback.</param>
        /// <returns>The expression without sort.</returns>
        public static Expression GetSortValues(this Expression expression, Action<string, bool> columnAscendingCallback)
        {
            var processor = new SortProcessor();
            Expression newExpression = processor.GetSort(expression);

            if (processor.SortDescriptors.Any())
            {
                processor.SortDescriptors.ToList().ForEach(sd =>
                    {
                        // A sort key with no dynamic member access gives null and is dropped
                        // without a callback.
                        var sortBy = GetBoundProperty(sd.ColumnLambda);

                        if (sortBy != null)
                        {
                            // The callback runs in sort priority order, primary key first.
                            columnAscendingCallback.Invoke(sortBy, sd.Ascending);
                        }
                    });
            }

            return newExpression;
        }

        /// <summary>
        /// Gets the specific property filter. This only works for simple expressions of the form (e => e.Property OPERATOR VALUE).
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <param name="propertyName">Name of the property.</param>
        public static IEnumerable<LambdaExpression> GetSpecificPropertyFilter(this Expression expression, string propertyName)
        {
            var processor = new WhereProcessor();
            processor.GetFilter(expression);

            if (processor.WhereLambdas.Any() == false)
            {
                return Enumerable.Empty<LambdaExpression>();
            }

            // Names are compared ordinally with case. A lambda with no dynamic member is never
            // matched.
            return processor.WhereLambdas.Where(fl => fl.GetBoundProperty() == propertyName).ToArray();
        }

        /// <summary>
        /// Gets the propertyfilters.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <returns>Collection of any property filters.</returns>
        public static IEnumerable<LambdaExpression> GetPropertyFilters(this Expression expression)
        {
            var processor = new WhereProcessor();
            processor.GetFilter(expression);

            // Lambdas come back in call order; the stripped expression from GetFilter is
            // discarded.
            return processor.WhereLambdas.ToArray();
        }

        /// <summary>
        /// Gets the bound property of a lambda expression. 
        /// For now this only works with expressions of the form (e => e.StringProperty == string)
        /// </summary>
        public static string GetBoundProperty(this Expression expression)
        {
            var processor = new DynamicGetMemberProcessor();

            // Returns null when the expression contains no dynamic member get.
            return processor.GetInnerMostDynamicName(expression);
        }

        /// <summary>
        /// Filters the entity collection down by the current predicate expression.
        /// </summary>
        /// <param name="predicate">The predicate.</param>
        /// <param name="entities">The entities.</param>
        /// <returns>The filtered collection.</returns>
        /// <exception cref="System.ArgumentNullException">Throws when null predicate or entities.</exception>
        public static IEnumerable<IEntity> FilterEntities(this Expression<Predicate<IEntity>> predicate, IEnumerable<IEntity> entities)
        {
            if (predicate == null)
            {
                throw new ArgumentNullException("predicate");
            }

            if (entities == null)
            {
                throw new ArgumentNullException("entities");
            }

            // Compiled once per call, not per entity. The result is lazy, so filtering happens
            // only as it is enumerated.
            var compiled = predicate.Compile();

            return entities.Where(e => compiled(e));
        }
    }
}
