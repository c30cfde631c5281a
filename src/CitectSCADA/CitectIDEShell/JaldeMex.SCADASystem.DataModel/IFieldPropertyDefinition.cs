namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Definition of an extra property of a field.
	/// </summary>
	public interface IFieldPropertyDefinition
	{
		#region Properties

		string PropertyName { get; }

		IFieldProperty DefaultFieldProperty { get; }

		#endregion
	}
}
