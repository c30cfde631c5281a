/*
 * Describes one field of an entity definition: its reference, display name, position, length
 * limit, optional link into a repository, and the extra properties each field carries.
 */
using System.Collections.Generic;

namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Definition of a field of an <c>IEntityDefinition</c>.
	/// </summary>
	public interface IFieldDefinition
	{
		#region Properties

		string FieldDefinitionRef { get; }

		string DisplayName { get; }

		int Index { get; }

		int MaxLength { get; }

		IReadOnlyCollection<string> RepositoryLinkPath { get; }

		string RepositoryLinkField { get; }

		string RepositoryLinkFilter { get; }

		IReadOnlyList<IFieldPropertyDefinition> FieldPropertyDefinitions { get; }

		#endregion
	}
}
