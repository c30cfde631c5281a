namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Severity of an <c>IError</c>.
	/// </summary>
	public enum ErrorSeverity
	{
		Info
	}
}
