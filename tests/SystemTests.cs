/*
 * Tests the system lookups and project tree comparison against a StubSystem holding four trees:
 * Plant includes Library and Water, and Library includes Include. Repositories, entity definitions
 * and projects are fetched by reference or name, GetIncludedProjects walks the include tree,
 * EntityDefinitionCache finds definitions through the system, and GetProjectTreeChanges compares
 * the old list of trees with a new one.
 */
using System.Collections.Generic;
using System.Linq;
using JaldeMex.SCADASystem.Stubs;
using Xunit;

namespace JaldeMex.SCADASystem.Tests
{
	public class SystemTests
	{
		private readonly StubSystem system = new StubSystem(Sample.ProjectDefinition);
		private readonly IProjectTree include, library, water, plant;

		public SystemTests()
		{
			include = new StubProjectTree(Sample.Project("1", "Include"));
			library = new StubProjectTree(Sample.Project("2", "Library"), include);
			water = new StubProjectTree(Sample.Project("3", "Water"));
			plant = new StubProjectTree(Sample.Project("4", "Plant"), library, water);
			// Every tree is also listed at the top level, so GetProjects gives all four and each
			// project can be found by name.
			system.ProjectTrees.AddRange(new[] { include, library, water, plant });
		}

		[Fact]
		public void GivesRepositoriesDefinitionsAndProjects()
		{
			var pages = new StubRepository();
			system.Repositories[ScadaSystemConstants.PagesRepository] = pages;
			var tags = new StubEntityDefinition("VARIABLE", "Variable Tags", new StubFieldDefinition("NAME", 0, 79));
			system.EntityDefinitions.Add(tags);

			Assert.Same(pages, system.GetRepository(ScadaSystemConstants.PagesRepository));
			Assert.Equal(new[] { Sample.ProjectDefinition, tags }, system.GetEntityDefinitions());
			Assert.Same(tags, system.GetEntityDefinition("VARIABLE"));
			// An unknown definition reference gives null rather than throwing.
			Assert.Null(system.GetEntityDefinition("ALARM"));
			Assert.Equal(new[] { "Include", "Library", "Water", "Plant" }, system.GetProjects().Select(p => p.GetProjectName()));
		}

		[Fact]
		public void GivesIncludedProjectsDepthFirst()
		{
			// "PLANT" matches Plant regardless of case. The walk lists a project, then each
			// child's subtree in order: Plant, Library, Include, Water.
			Assert.Equal(new[] { "Plant", "Library", "Include", "Water" }, system.GetIncludedProjects("PLANT"));

			var exception = Assert.Throws<SCADASystemException>(() => system.GetIncludedProjects("Mine"));
			Assert.Equal(ErrorCode.ProjectNotInListOfProjects, exception.Error.ErrorCode);
		}

		[Fact]
		public void CachesEntityDefinitionsByReferenceInAnyCase()
		{
			var cache = new EntityDefinitionCache(system);

			// "project" matches PROJECT regardless of case, and an unknown reference gives null.
			Assert.Same(Sample.ProjectDefinition, cache.Create("project"));
			Assert.Null(cache.Create("ALARM"));
		}

		[Fact]
		public void IdenticalTreesReportNothing()
		{
			// The clones are new objects with the same Id and values, so no change is reported;
			// projects are compared by content, not by object identity.
			var copy = new IProjectTree[]
			{
				new StubProjectTree(include.ProjectEntity.Clone()),
				new StubProjectTree(library.ProjectEntity.Clone(), include),
				new StubProjectTree(water.ProjectEntity.Clone()),
				new StubProjectTree(plant.ProjectEntity.Clone(), library, water)
			};

			var change = system.ProjectTrees.GetProjectTreeChanges(copy);

			Assert.False(change.StructureChanged);
			Assert.Empty(change.AddedProjects);
			Assert.Empty(change.DeletedProjects);
			Assert.Empty(change.ModifiedProjects);
		}

		[Fact]
		public void ReportsAddedDeletedAndModifiedProjects()
		{
			var changedLibrary = library.ProjectEntity.Clone();
			changedLibrary["DESC"].Value = "Genies";
			var added = new StubProjectTree(Sample.Project("5", "Pumps"));
			// Water is missing and Pumps is new. Library keeps its Id and name but has a new DESC,
			// so it is reported as modified, paired old with new.
			var newTrees = new List<IProjectTree> { include, new StubProjectTree(changedLibrary, include), plant, added };

			var change = system.ProjectTrees.GetProjectTreeChanges(newTrees);

			Assert.True(change.StructureChanged);
			Assert.Equal(new[] { added.ProjectEntity }, change.AddedProjects);
			Assert.Equal(new[] { water.ProjectEntity }, change.DeletedProjects);
			var modified = Assert.Single(change.ModifiedProjects);
			Assert.Same(library.ProjectEntity, modified.OldProject);
			Assert.Same(changedLibrary, modified.NewProject);
		}

		[Fact]
		public void StructureChangesWhenIncludesDiffer()
		{
			// Only the order of Plant's includes is swapped. That alone counts as a structure
			// change, with no project added, deleted or modified.
			var newTrees = new List<IProjectTree> { include, library, water, new StubProjectTree(plant.ProjectEntity, water, library) };

			var change = system.ProjectTrees.GetProjectTreeChanges(newTrees);

			Assert.True(change.StructureChanged);
			Assert.Empty(change.AddedProjects);
			Assert.Empty(change.DeletedProjects);
			Assert.Empty(change.ModifiedProjects);
		}
	}
}
