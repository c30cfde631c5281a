// Stand-in for an entity definition of the CitectSCADA project database, held in memory.
using System.Collections.Generic;

namespace JaldeMex.SCADASystem.Stubs
{
	public class StubEntityDefinition : IEntityDefinition
	{
		#region Constructor

		public StubEntityDefinition(string entityDefinitionRef, string title, params IFieldDefinition[] fieldDefinitions)
		{
			EntityDefinitionRef = entityDefinitionRef;
			Title = title;
			FieldDefinitions = fieldDefinitions;
		}

		#endregion

		#region Properties

		public string EntityDefinitionRef { get; private set; }

		public string Title { get; private set; }

		public IReadOnlyCollection<IFieldDefinition> FieldDefinitions { get; private set; }

		#endregion
	}
}
