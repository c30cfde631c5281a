namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Codes of the errors returned by the SCADA system.
	/// </summary>
	public enum ErrorCode
	{
		NoError,
		ProjectNotInListOfProjects
	}
}
