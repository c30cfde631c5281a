namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Repository of the SCADA system.
	/// </summary>
	public interface IRepository
	{
	}
}
