// Stand-in for the CitectSCADA project database, which the full program hands to the library as its ISystem:
// answers from the entity definitions, repositories and project trees it is given, in memory.
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.SCADASystem.Stubs
{
	public class StubSystem : ISystem
	{
		#region Constructor

		public StubSystem(IEntityDefinition projectDefinition)
		{
			ProjectDefinition = projectDefinition;
			EntityDefinitions = new List<IEntityDefinition> { projectDefinition };
			Repositories = new Dictionary<string, IRepository>();
			ProjectTrees = new List<IProjectTree>();
		}

		#endregion

		#region Properties

		public IEntityDefinition ProjectDefinition { get; private set; }

		public List<IEntityDefinition> EntityDefinitions { get; private set; }

		public Dictionary<string, IRepository> Repositories { get; private set; }

		/// <summary>
		///     One tree for each project of the system; the projects are their entities.
		/// </summary>
		public List<IProjectTree> ProjectTrees { get; private set; }

		#endregion

		#region Public Methods

		public IError GetRepository(string repositoryName, out IRepository repository)
		{
			Repositories.TryGetValue(repositoryName, out repository);
			return new CitectError();
		}

		public IError GetEntityDefinitions(out IReadOnlyCollection<IEntityDefinition> entityDefinitions)
		{
			entityDefinitions = EntityDefinitions.ToList();
			return new CitectError();
		}

		public IError GetProjects(out IEntityDefinition entityDefinition, out IReadOnlyCollection<IEntity> entities)
		{
			entityDefinition = ProjectDefinition;
			entities = ProjectTrees.Select(tree => tree.ProjectEntity).ToList();
			return new CitectError();
		}

		public IError GetProjectTrees(out IReadOnlyCollection<IProjectTree> projectTrees)
		{
			projectTrees = ProjectTrees.ToList();
			return new CitectError();
		}

		#endregion
	}
}
