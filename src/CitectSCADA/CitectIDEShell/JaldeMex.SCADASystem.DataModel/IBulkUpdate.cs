using System.Collections.Generic;

namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Entities to update and to delete in one go.
	/// </summary>
	public interface IBulkUpdate
	{
		#region Properties

		ICollection<IEntity> Updates { get; set; }

		ICollection<IEntity> Deletes { get; set; }

		#endregion
	}
}
