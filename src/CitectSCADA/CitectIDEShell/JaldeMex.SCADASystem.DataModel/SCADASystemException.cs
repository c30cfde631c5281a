using System;

namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Exception intended for capsulating <c>JaldeMex.SCADASystem.IError</c>.
	/// </summary>
	public class SCADASystemException : Exception
	{
		/// <summary>
		///     Creates Exception based on the <c>IError</c>
		/// </summary>
		public SCADASystemException(IError error)
			: base(error.Message)
		{
			Error = error;
		}

		/// <summary>
		///     Error being captured in exception.
		/// </summary>
		public IError Error { get; private set; }
	}
}
