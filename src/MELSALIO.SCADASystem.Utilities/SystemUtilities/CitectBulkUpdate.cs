/*
 * Holds entities to update and entities to delete as one bulk change.
 */
namespace JaldeMex.SCADASystem
{
    using System.Collections.Generic;

    public class CitectBulkUpdate : IBulkUpdate
    {
        public ICollection<IEntity> Updates { get; set; }
        public ICollection<IEntity> Deletes { get; set; }
    }
}
