/*
 * Plain data record of one change to an entity, identified by project, definition reference and
 * primary key, with field values before and after and any resulting error.
 */
using System.Collections.Generic;

namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Change made to one entity, with its result.
	/// </summary>
	public class EntityTransaction
	{
		#region Properties

		public string Type { get; set; }

		public IError Error { get; set; }

		public string ProjectName { get; set; }

		public string EntityDefinitionRef { get; set; }

		public string PrimaryKey { get; set; }

		public IDictionary<string, object> NewFields { get; set; }

		public IDictionary<string, object> OldFields { get; set; }

		#endregion
	}
}
