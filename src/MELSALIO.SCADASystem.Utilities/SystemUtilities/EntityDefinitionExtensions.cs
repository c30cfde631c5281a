/*
 * Helpers over an entity definition's field list. They look up fields by reference or by index:
 * the Try forms return false and the Get forms throw ArgumentException. They also size the field
 * array and create entities with an empty Id.
 */
namespace JaldeMex.SCADASystem
{
    using System;
    using System.Linq;

    public static class EntityDefinitionExtensions
    {
        public static int CalculateFieldArraySize(this IEntityDefinition entityDefinition)
        {
            // The size is the highest field index plus one, so indices 0, 2 and 5 give 6; Max
            // throws on a definition with no fields.
            return entityDefinition.FieldDefinitions.Max(f => f.Index) + 1;
        }

        public static IEntity CreateDefaultEntity(this IEntityDefinition entityDefinition)
        {
            // Every field starts as an empty string, as the Entity constructor sets it.
            return new Entity(string.Empty, entityDefinition);
        }

        public static IEntity CreateEntity(this IEntityDefinition entityDefinition, params Tuple<string, object>[] values)
        {
            return new Entity(string.Empty, entityDefinition, values);
        }

        public static IFieldDefinition GetFieldDefinition(this IEntityDefinition entityDefinition, string fieldDefinitionRef)
        {
            IFieldDefinition fieldDefinition;
            if (entityDefinition.TryGetFieldDefinition(fieldDefinitionRef, out fieldDefinition) == false)
            {
                throw new ArgumentException("No field name: " + fieldDefinitionRef);
            }

            return fieldDefinition;
        }

        public static IFieldDefinition GetFieldDefinition(this IEntityDefinition entityDefinition, int index)
        {
            IFieldDefinition fieldDefinition;
            if (entityDefinition.TryGetFieldDefinition(index, out fieldDefinition) == false)
            {
                throw new ArgumentException("No field index: " + index);
            }

            return fieldDefinition;
        }

        public static bool TryGetFieldDefinition(this IEntityDefinition entityDefinition, string fieldDefinitionRef, out IFieldDefinition fieldDefinition)
        {
            // A linear scan using ordinal comparison that ignores case; when references repeat,
            // the first match wins.
            fieldDefinition = entityDefinition.FieldDefinitions.FirstOrDefault(x => string.Equals(fieldDefinitionRef, x.FieldDefinitionRef, StringComparison.OrdinalIgnoreCase));

            return fieldDefinition != null;
        }

        public static bool TryGetFieldDefinition(
            this IEntityDefinition entityDefinition,
            int index,
            out IFieldDefinition fieldDefinition)
        {
            // Matches on each field's Index property, not on its position in FieldDefinitions.
            fieldDefinition = entityDefinition.FieldDefinitions.FirstOrDefault(x => x.Index == index);

            return fieldDefinition != null;
        }
    }
}
