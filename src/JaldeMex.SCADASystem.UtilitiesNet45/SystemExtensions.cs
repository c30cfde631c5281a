using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Set of extension methods which make common actions easy to use.
	/// </summary>
	public static class SystemExtensions
	{
		#region Private Fields

		private const string IncludeProjectName = "Include";

		#endregion

		#region Public Methods

		/// <summary>
		///     Throws SCADASystemException if something goes wrong.
		/// </summary>
		public static IRepository GetRepository(this ISystem system, string repositoryName)
		{
			IRepository repository;
			system.GetRepository(repositoryName, out repository).Check();
			return repository;
		}

		/// <summary>
		///     Throws SCADASystemException if something goes wrong.
		/// </summary>
		public static IReadOnlyCollection<IEntityDefinition> GetEntityDefinitions(this ISystem system)
		{
			IReadOnlyCollection<IEntityDefinition> entityDefinitions;
			system.GetEntityDefinitions(out entityDefinitions).Check();
			return entityDefinitions;
		}

		/// <summary>
		///     Throws SCADASystemException if something goes wrong.
		///     Returns null if no such entity definition is found.
		/// </summary>
		public static IEntityDefinition GetEntityDefinition(this ISystem system, string entityDefinitionName)
		{
			return system.GetEntityDefinitions().FirstOrDefault(ed => ed.EntityDefinitionRef == entityDefinitionName);
		}

		/// <summary>
		///     Throws SCADASystemException if something goes wrong.
		/// </summary>
		public static IReadOnlyCollection<IEntity> GetProjects(this ISystem system)
		{
			IReadOnlyCollection<IEntity> entities;
			IEntityDefinition entityDefinition;
			system.GetProjects(out entityDefinition, out entities).Check();
			return entities;
		}

		/// <summary>
		///     Throws SCADASystemException if something goes wrong.
		/// </summary>
		public static IReadOnlyCollection<string> GetIncludedProjects(this ISystem system, string projectName)
		{
			IReadOnlyCollection<IProjectTree> projectTree;
			system.GetProjectTrees(out projectTree).Check();
			var projectIncludeTree = projectTree.FirstOrDefault(x => x.ProjectName.Equals(projectName, StringComparison.OrdinalIgnoreCase));
			if (projectIncludeTree == null)
			{
				var error = new CitectError(ErrorCode.ProjectNotInListOfProjects);
				throw new SCADASystemException(error);
			}
			return projectIncludeTree.DepthFirstTraversal().Select(x => x.ProjectName).ToList();
		}
		#endregion
	}

}
