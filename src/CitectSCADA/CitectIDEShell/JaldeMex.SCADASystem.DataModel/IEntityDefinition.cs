using System.Collections.Generic;

namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Definition of the entities of one kind, with their fields.
	/// </summary>
	public interface IEntityDefinition
	{
		#region Properties

		string EntityDefinitionRef { get; }

		string Title { get; }

		IReadOnlyCollection<IFieldDefinition> FieldDefinitions { get; }

		#endregion
	}
}
