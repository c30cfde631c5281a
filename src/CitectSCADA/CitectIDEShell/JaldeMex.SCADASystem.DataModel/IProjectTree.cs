using System.Collections.Generic;

namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Project with the trees of the projects it includes.
	/// </summary>
	public interface IProjectTree
	{
		#region Properties

		IEntity ProjectEntity { get; }

		string ProjectName { get; }

		IReadOnlyCollection<IProjectTree> Children { get; }

		#endregion
	}
}
