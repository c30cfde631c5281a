using System.Collections.Generic;

namespace JaldeMex.SCADASystem
{
    /// <summary>
    /// Equality comparer that checks if the values of each field of 
    /// an entity are equal to the corresponding field values in another entity.
    /// </summary>
    public class EntityFieldComparer : IEqualityComparer<IEntity>
    {
        /// <summary>
        /// Determines whether the specified objects are equal, by comparing each field value.
        /// </summary>
        /// <param name="x">The first object of type <see cref="IEntity" /> to compare.</param>
        /// <param name="y">The second object of type <see cref="IEntity" /> to compare.</param>
        /// <returns>
        /// true if the specified objects are equal, false otherwise.
        /// </returns>
        public bool Equals(IEntity x, IEntity y)
        {
            if (x == null || y == null)
            {
                // Two nulls are equal, and null never equals a non-null entity.
                return object.ReferenceEquals(x, y);
            }

            // The refs are compared ordinally and case-sensitively; different definitions are
            // never equal.
            if (x.EntityDefinitionRef != y.EntityDefinitionRef)
            {
                return false;
            }

            // Entities sharing a definition have the same FieldLength, so indexing y stays in
            // range.
            for (int i = 0; i < x.FieldLength; i++)
            {
                object fieldValueX = x[i].Value;
                object fieldValueY = y[i].Value;

                // Check if null
                if (fieldValueX == null || fieldValueY == null)
                {
                    if (!object.ReferenceEquals(fieldValueX, fieldValueY))
                    {
                        return false;
                    }
                }
                else
                {
                    // Uses each value's own Equals, so the int 1 and the string "1" are different.
                    if (!fieldValueX.Equals(fieldValueY))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns <c>1</c>, since we don't care about hashing
        /// </summary>
        /// <param name="obj">The entity</param>
        /// <returns> <c>1</c></returns>
        public int GetHashCode(IEntity obj) 
        {
            // A constant hash stays consistent with the field-by-field Equals, but hash sets then
            // compare every pair.
            return 1;
        }
    }
}
