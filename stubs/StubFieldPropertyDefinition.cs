// Stand-in for a field property definition of the CitectSCADA project database, held in memory.
namespace JaldeMex.SCADASystem.Stubs
{
	public class StubFieldPropertyDefinition : IFieldPropertyDefinition
	{
		#region Constructor

		public StubFieldPropertyDefinition(string propertyName, IFieldProperty defaultFieldProperty)
		{
			PropertyName = propertyName;
			DefaultFieldProperty = defaultFieldProperty;
		}

		#endregion

		#region Properties

		public string PropertyName { get; private set; }

		public IFieldProperty DefaultFieldProperty { get; private set; }

		#endregion
	}
}
