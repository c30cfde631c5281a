/*
 * Contract for one field value of an entity, with typed extra properties read and written by name,
 * and a Clone operation.
 */
namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Field value of an <c>IEntity</c>.
	/// </summary>
	public interface IField
	{
		#region Properties

		string FieldDefinitionRef { get; }

		object Value { get; set; }

		#endregion

		#region Methods

		T GetFieldProperty<T>(string fieldPropertyName);

		void SetFieldProperty<T>(string fieldPropertyName, T propertyValue);

		IField Clone();

		#endregion
	}
}
