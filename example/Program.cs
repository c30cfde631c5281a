/*
 * Builds a small in-memory system of three projects linked by includes. It prints the project
 * names and one project's includes, then changes one project's description and adds a fourth
 * project. Finally it prints the difference between the tree list from before these changes and
 * the live list.
 */
using System;
using System.Linq;
using JaldeMex.SCADASystem.Stubs;

namespace JaldeMex.SCADASystem.Example
{
	/// <summary>
	///     Lists the projects of a small system held by the stand-in, one project's includes,
	///     and the changes to the project tree after one project is changed and another added.
	/// </summary>
	public static class Program
	{
		#region Public Methods

		public static void Main()
		{
			// Project entities carry two fields, the project name column at index 0 and DESC at
			// index 1, and CreateProject fills both by these references.
			var projectDefinition = new StubEntityDefinition("PROJECT", "Projects",
				new StubFieldDefinition(ScadaSystemConstants.ProjectColumnName, 0, 64),
				new StubFieldDefinition("DESC", 1, 64));
			var system = new StubSystem(projectDefinition);

			// Each tree is given the tree it includes, so Plant includes Library and Library
			// includes Include.
			var include = new StubProjectTree(CreateProject(projectDefinition, "1", "Include", "Citect include project"));
			var library = new StubProjectTree(CreateProject(projectDefinition, "2", "Library", "Shared genies"), include);
			var plant = new StubProjectTree(CreateProject(projectDefinition, "3", "Plant", "Plant displays"), library);
			system.ProjectTrees.AddRange(new[] { include, library, plant });

			Console.WriteLine("Projects: " + string.Join(", ", system.GetProjects().Select(p => p.GetProjectName())));
			Console.WriteLine("Plant includes: " + string.Join(", ", system.GetIncludedProjects("plant")));

			// ToList copies the list of tree references, so the replacement and the addition below
			// change only system.ProjectTrees and not this snapshot.
			var oldTrees = system.ProjectTrees.ToList();
			var changedLibrary = library.ProjectEntity.Clone();
			changedLibrary["DESC"].Value = "Shared genies and super genies";
			// Index 1 holds library, by the AddRange order above, and the new tree keeps include
			// as its child.
			system.ProjectTrees[1] = new StubProjectTree(changedLibrary, include);
			system.ProjectTrees.Add(new StubProjectTree(CreateProject(projectDefinition, "4", "Water", "Water treatment"), include));

			var change = oldTrees.GetProjectTreeChanges(system.ProjectTrees);
			Console.WriteLine("Structure changed: " + change.StructureChanged);
			Console.WriteLine("Added: " + string.Join(", ", change.AddedProjects.Select(p => p.GetProjectName())));
			Console.WriteLine("Deleted: " + string.Join(", ", change.DeletedProjects.Select(p => p.GetProjectName())));
			foreach (var pair in change.ModifiedProjects)
			{
				Console.WriteLine("Modified: " + pair.OldProject.GetProjectName() + " '" + pair.OldProject["DESC"].Value + "' -> '" + pair.NewProject["DESC"].Value + "'");
			}
		}

		#endregion

		#region Private Methods

		private static IEntity CreateProject(IEntityDefinition projectDefinition, string id, string name, string description)
		{
			var project = projectDefinition.CreateEntity(
				Tuple.Create(ScadaSystemConstants.ProjectColumnName, (object)name),
				Tuple.Create("DESC", (object)description));
			project.Id = id;
			return project;
		}

		#endregion
	}
}
