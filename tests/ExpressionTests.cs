/*
 * Tests the helpers that read a LINQ query's expression tree: detecting Count, reading the Skip
 * and Take values, reading the sort order, and finding the filters and the column each filter
 * reads. Queries are built over an empty in-memory IQueryable, and columns are dynamic member
 * reads on the entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.CSharp.RuntimeBinder;
using Xunit;

namespace JaldeMex.SCADASystem.Tests
{
	public class ExpressionTests
	{
		private readonly ParameterExpression entity = Expression.Parameter(typeof(IEntity), "e");

		// e => e.name, read dynamically as a C# caller does
		private Expression Member(string name)
		{
			// The binder needs a context type and one argument info for the entity. The result is
			// typed object, so Equal converts it to string before comparing.
			var binder = Binder.GetMember(CSharpBinderFlags.None, name, typeof(ExpressionTests),
				new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) });
			return Expression.Dynamic(binder, typeof(object), entity);
		}

		private Expression<Func<IEntity, object>> Column(string name)
		{
			return Expression.Lambda<Func<IEntity, object>>(Member(name), entity);
		}

		private Expression<T> Equal<T>(string name, string value)
		{
			return Expression.Lambda<T>(Expression.Equal(Expression.Convert(Member(name), typeof(string)), Expression.Constant(value)), entity);
		}

		private IQueryable<IEntity> Projects()
		{
			// The query is never run; the empty array only supplies a provider, so the operators
			// build an expression tree.
			return new IEntity[0].AsQueryable();
		}

		[Fact]
		public void ReadsPagingSortingAndCountFromAQuery()
		{
			var query = Projects()
				.Where(Equal<Func<IEntity, bool>>("DESC", "Main"))
				.OrderBy(Column("PROJECTNAME"))
				.ThenByDescending(Column("DESC"))
				.Skip(10)
				.Take(5);
			var count = Expression.Call(typeof(Queryable), "Count", new[] { typeof(IEntity) }, query.Expression);
			int skip, take;
			var sorts = new List<Tuple<string, bool>>();

			// Only the Count call wrapped around the query is recognised, not the query itself.
			Assert.True(count.IsCount());
			Assert.False(query.Expression.IsCount());
			// GetSkipValue finds 10 even though Take is the outermost call, and returns an
			// expression that GetTakeValue then reads 5 from.
			var withoutSkip = query.Expression.GetSkipValue(out skip);
			Assert.Equal(10, skip);
			var withoutTake = withoutSkip.GetTakeValue(out take);
			Assert.Equal(5, take);
			// The callback runs once per sort, OrderBy first, with true for ascending and false
			// for descending.
			withoutTake.GetSortValues((column, ascending) => sorts.Add(Tuple.Create(column, ascending)));
			Assert.Equal(new[] { Tuple.Create("PROJECTNAME", true), Tuple.Create("DESC", false) }, sorts);

			// On an expression with Skip and Take already removed, the helpers give 0 and 305.
			withoutTake.GetSkipValue(out skip);
			withoutTake.GetTakeValue(out take);
			Assert.Equal(0, skip);
			Assert.Equal(305, take);
		}

		[Fact]
		public void ReadsFiltersAndTheirBoundProperties()
		{
			var byName = Equal<Func<IEntity, bool>>("PROJECTNAME", "Plant");
			var byDescription = Equal<Func<IEntity, bool>>("DESC", "Main");
			var query = Projects().Where(byName).OrderBy(Column("DESC")).Where(byDescription);

			// Every Where predicate is returned in the order given, even with an OrderBy between
			// them. A specific column keeps only its own filters, and a query with no Where gives
			// an empty result.
			Assert.Equal(new LambdaExpression[] { byName, byDescription }, query.Expression.GetPropertyFilters());
			Assert.Equal(new LambdaExpression[] { byDescription }, query.Expression.GetSpecificPropertyFilter("DESC"));
			Assert.Empty(Projects().Expression.GetSpecificPropertyFilter("DESC"));
			// GetBoundProperty gives the member name that the predicate reads.
			Assert.Equal("PROJECTNAME", byName.GetBoundProperty());
		}

		[Fact]
		public void FiltersEntitiesByAPredicate()
		{
			var plant = Sample.Project("1", "Plant");
			var water = Sample.Project("2", "Water");

			// Only matching entities are kept; a null expression throws ArgumentNullException.
			Assert.Equal(new[] { water }, Equal<Predicate<IEntity>>("PROJECTNAME", "Water").FilterEntities(new[] { plant, water }));
			Assert.Throws<ArgumentNullException>(() => ((Expression<Predicate<IEntity>>)null).FilterEntities(new[] { plant }));
		}
	}
}
