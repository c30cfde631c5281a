/*
 * Contract for reading a SCADA system, where each method returns an IError and hands its result
 * back through out parameters.
 */
using System.Collections.Generic;

namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Access to a SCADA system.
	/// </summary>
	public interface ISystem
	{
		#region Methods

		IError GetRepository(string repositoryName, out IRepository repository);

		IError GetEntityDefinitions(out IReadOnlyCollection<IEntityDefinition> entityDefinitions);

		IError GetProjects(out IEntityDefinition entityDefinition, out IReadOnlyCollection<IEntity> entities);

		IError GetProjectTrees(out IReadOnlyCollection<IProjectTree> projectTrees);

		#endregion
	}
}
