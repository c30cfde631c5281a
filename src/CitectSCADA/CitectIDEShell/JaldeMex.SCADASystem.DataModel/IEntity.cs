namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Entity of the SCADA system holding field values.
	/// </summary>
	public interface IEntity
	{
		#region Properties

		string EntityDefinitionRef { get; }

		string Id { get; set; }

		IError Error { get; set; }

		int FieldLength { get; }

		IField this[int fieldIndex] { get; set; }

		IField this[string fieldDefinitionRef] { get; set; }

		#endregion

		#region Methods

		IEntity Clone();

		#endregion
	}
}
