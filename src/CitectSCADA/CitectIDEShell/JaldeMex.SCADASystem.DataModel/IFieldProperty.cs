namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Extra property of an <c>IField</c>.
	/// </summary>
	public interface IFieldProperty
	{
	}
}
