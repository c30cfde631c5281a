using System.Collections.Generic;

namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Error information returned by the SCADA system.
	/// </summary>
	public interface IError
	{
		#region Properties

		ErrorCode ErrorCode { get; }

		int HResult { get; }

		ErrorSeverity Severity { get; }

		string Message { get; }

		string ProjectName { get; }

		string EntityDefinitionRef { get; }

		IReadOnlyCollection<IError> InnerErrors { get; }

		#endregion
	}
}
