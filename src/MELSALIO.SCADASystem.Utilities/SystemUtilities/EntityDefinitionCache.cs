/*
 * Loads every entity definition from a system once at construction and then looks them up by
 * reference, ignoring case.
 */
namespace JaldeMex.SCADASystem
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class EntityDefinitionCache : IEntityDefinitionFactory
    {
        private readonly Dictionary<string, IEntityDefinition> cache;

        public EntityDefinitionCache(ISystem system)
        {
            if (system == null)
            {
                throw new ArgumentNullException("system");
            }

            // ToDictionary throws if two definitions have references that differ only by case.
            this.cache = system.GetEntityDefinitions().ToDictionary(def => def.EntityDefinitionRef, StringComparer.OrdinalIgnoreCase);
        }

        public IEntityDefinition Create(string entityDefinitionRef)
        {
            IEntityDefinition value;
            // An unknown reference leaves value null, so Create returns null rather than throwing.
            this.cache.TryGetValue(entityDefinitionRef, out value);

            return value;
        }
    }
}
