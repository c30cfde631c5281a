// Stand-in for a field definition of the CitectSCADA project database, held in memory.
using System.Collections.Generic;

namespace JaldeMex.SCADASystem.Stubs
{
	public class StubFieldDefinition : IFieldDefinition
	{
		#region Constructor

		public StubFieldDefinition(string fieldDefinitionRef, int index, int maxLength)
		{
			FieldDefinitionRef = fieldDefinitionRef;
			DisplayName = fieldDefinitionRef;
			Index = index;
			MaxLength = maxLength;
			RepositoryLinkPath = new string[0];
			RepositoryLinkField = string.Empty;
			RepositoryLinkFilter = string.Empty;
			FieldPropertyDefinitions = new IFieldPropertyDefinition[0];
		}

		#endregion

		#region Properties

		public string FieldDefinitionRef { get; private set; }

		public string DisplayName { get; set; }

		public int Index { get; private set; }

		public int MaxLength { get; private set; }

		public IReadOnlyCollection<string> RepositoryLinkPath { get; set; }

		public string RepositoryLinkField { get; set; }

		public string RepositoryLinkFilter { get; set; }

		public IReadOnlyList<IFieldPropertyDefinition> FieldPropertyDefinitions { get; set; }

		#endregion
	}
}
