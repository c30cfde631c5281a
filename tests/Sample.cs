using System;
using JaldeMex.SCADASystem.Stubs;

namespace JaldeMex.SCADASystem.Tests
{
	/// <summary>
	///     The projects' entity definition of the stand-in, and projects made through the library.
	/// </summary>
	internal static class Sample
	{
		/// <summary>
		/// Tests compare this definition by reference, so it is shared. Names and descriptions are
		/// cut at 16 characters.
		/// </summary>
		public static readonly IEntityDefinition ProjectDefinition = new StubEntityDefinition("PROJECT", "Projects",
			new StubFieldDefinition(ScadaSystemConstants.ProjectColumnName, 0, 16),
			new StubFieldDefinition("DESC", 1, 16));

		public static IEntity Project(string id, string name, string description = "")
		{
			var project = ProjectDefinition.CreateEntity(
				Tuple.Create(ScadaSystemConstants.ProjectColumnName, (object)name),
				Tuple.Create("DESC", (object)description));
			// Id is set after creation because CreateEntity takes only field values.
			project.Id = id;
			return project;
		}
	}
}
