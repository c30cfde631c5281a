// Stand-in for a field property of the CitectSCADA project database: holds its value.
namespace JaldeMex.SCADASystem.Stubs
{
	public class StubFieldProperty<T> : IFieldProperty<T>
	{
		#region Constructor

		public StubFieldProperty(T value)
		{
			Value = value;
		}

		#endregion

		#region Properties

		public T Value { get; set; }

		#endregion

		#region Methods

		public object Clone()
		{
			return new StubFieldProperty<T>(Value);
		}

		#endregion
	}
}
