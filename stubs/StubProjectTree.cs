// Stand-in for a project tree of the CitectSCADA project database: a project entity and the trees it includes.
using System.Collections.Generic;

namespace JaldeMex.SCADASystem.Stubs
{
	public class StubProjectTree : IProjectTree
	{
		#region Constructor

		public StubProjectTree(IEntity projectEntity, params IProjectTree[] children)
		{
			ProjectEntity = projectEntity;
			Children = children;
		}

		#endregion

		#region Properties

		public IEntity ProjectEntity { get; private set; }

		public string ProjectName
		{
			get { return ProjectEntity.GetProjectName(); }
		}

		public IReadOnlyCollection<IProjectTree> Children { get; private set; }

		#endregion
	}
}
