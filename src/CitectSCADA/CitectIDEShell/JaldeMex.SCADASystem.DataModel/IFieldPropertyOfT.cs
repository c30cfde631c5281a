namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Extra property of an <c>IField</c> holding a value of type <typeparamref name="T" />.
	/// </summary>
	public interface IFieldProperty<T> : IFieldProperty
	{
		#region Properties

		T Value { get; set; }

		#endregion
	}
}
