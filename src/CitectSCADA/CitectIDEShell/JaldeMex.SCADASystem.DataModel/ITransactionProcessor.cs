using System.Collections.Generic;

namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Processes the records of a transaction.
	/// </summary>
	public interface ITransactionProcessor
	{
		#region Methods

		void ProcessTransaction(IEnumerable<EntityTransaction> transaction, IError error);

		#endregion
	}
}
