using System.Collections.Generic;

namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Changes between two project trees.
	/// </summary>
	public class TreeChange
	{
		#region Properties

		public bool StructureChanged { get; set; }

		public IReadOnlyCollection<IEntity> AddedProjects { get; set; }

		public IReadOnlyCollection<IEntity> DeletedProjects { get; set; }

		public IReadOnlyCollection<EntityPair> ModifiedProjects { get; set; }

		#endregion

		#region Nested Types

		/// <summary>
		///     A project before and after its change.
		/// </summary>
		public class EntityPair
		{
			public IEntity OldProject { get; set; }

			public IEntity NewProject { get; set; }
		}

		#endregion
	}
}
