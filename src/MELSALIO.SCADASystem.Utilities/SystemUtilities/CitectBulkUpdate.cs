namespace JaldeMex.SCADASystem
{
    using System.Collections.Generic;

    using JaldeMex.SCADASystem;

    public class CitectBulkUpdate : IBulkUpdate
    {
        public ICollection<IEntity> Updates { get; set; }
        public ICollection<IEntity> Deletes { get; set; }
    }
}
