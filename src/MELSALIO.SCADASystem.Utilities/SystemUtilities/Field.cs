namespace JaldeMex.SCADASystem
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Field under any system (CitectSCADA, Elvis etc) that is part of a <see cref="IEntity" />.
    /// </summary>
    public class Field : IField
    {
        private readonly IFieldDefinition fieldDefinition;

        /// <summary>
        /// Property names are matched ignoring case.
        /// </summary>
        private readonly Dictionary<string, IFieldProperty> properties =
            new Dictionary<string, IFieldProperty>(StringComparer.OrdinalIgnoreCase);

        private object value;

        /// <summary>
        /// Initializes a new instance of the <see cref="Field" /> class.
        /// </summary>
        /// <param name="fieldDefinitionRef">The field name.</param>
        /// <param name="value">The value.</param>
        public Field(string fieldDefinitionRef, object value)
        {
            // A field built from a name alone has no definition and no properties, so
            // GetFieldProperty on it throws KeyNotFoundException.
            this.Properties = new IFieldProperty[0];
            this.FieldDefinitionRef = fieldDefinitionRef;
            this.Value = value;
        }

        
        /// <summary>
        /// Initializes a new instance of the <see cref="Field" /> class. Used for Citect Repository.
        /// </summary>
        /// <param name="fieldDefinition">The field definition.</param>
        /// <param name="value">The value.</param>
        public Field(IFieldDefinition fieldDefinition, object value, params IFieldProperty[] properties)
        {
            this.fieldDefinition = fieldDefinition;
            this.FieldDefinitionRef = fieldDefinition.FieldDefinitionRef;
            this.Value = value;

            // Definitions beyond the supplied properties get a clone of their default, so no two
            // fields share a default instance. Supplied properties beyond the definition count are
            // not added to the lookup.
            int length = fieldDefinition.FieldPropertyDefinitions.Count;
            for (var i = 0; i < length; i++)
            {
                if (i < properties.Length)
                {
                    // Supplied properties are matched to definitions by position, not by name.
                    this.properties[fieldDefinition.FieldPropertyDefinitions[i].PropertyName] = properties[i];
                }
                else
                {
                    this.properties[fieldDefinition.FieldPropertyDefinitions[i].PropertyName] =
                        (IFieldProperty)fieldDefinition.FieldPropertyDefinitions[i].DefaultFieldProperty.Clone();
                }
            }

            // Properties holds only the supplied array, not the defaulted ones, so it can be
            // shorter than the lookup.
            this.Properties = properties;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string FieldDefinitionRef { get; private set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public object Value 
        {
            get
            {
                return this.value;
            }

            set
            {
                this.value = value;
            }
        }

        public IFieldProperty[] Properties { get; set; }

        /// <summary>
        /// Prevents equality between two fields.
        /// </summary>
        /// <param name="a">First field.</param>
        /// <param name="b">First field.</param>
        public static bool operator ==(Field a, Field b)
        {
            // Applies only when both operands are typed as Field; through IField references ==
            // compares references. Compare Value instead, as EntityFieldComparer does.
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Prevents unequality between two fields.
        /// </summary>
        /// <param name="a">First field.</param>
        /// <param name="b">First field.</param>
        public static bool operator !=(Field a, Field b)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Prevents calls to equals of fields.
        /// </summary>
        /// <param name="obj">The object.</param>
        public override bool Equals(object obj)
        {
            // Because Equals and GetHashCode throw, a Field cannot be a dictionary key or set
            // member, and List.Contains over fields throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Preventsa calls to a hash.
        /// </summary>
        public override int GetHashCode()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Converts the field to a string.
        /// </summary>
        /// <returns>The value as a string.</returns>
        public override string ToString()
        {
            // Throws NullReferenceException when Value is null.
            return this.Value.ToString();
        }

        public T GetFieldProperty<T>(string fieldPropertyName)
        {
            // Throws KeyNotFoundException for an unknown name, and InvalidCastException when T
            // does not match the stored property's type.
            return ((IFieldProperty<T>)this.properties[fieldPropertyName]).Value;
        }

        public void SetFieldProperty<T>(string fieldPropertyName, T propertyValue) 
        {
            ((IFieldProperty<T>)this.properties[fieldPropertyName]).Value = propertyValue;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public IField Clone()
        {
            var cloneable = this.Value as ICloneable;
            // ICloneable values are cloned and other values are shared. String implements
            // ICloneable but returns the same instance.
            var value = cloneable != null ? cloneable.Clone() : this.Value;

            if (this.fieldDefinition == null)
            {
                return new Field(this.FieldDefinitionRef, value);
            }

            // Clones are taken in definition order, so the new Field maps them back by position to
            // the same names, each with its current value.
            var properties = this.fieldDefinition.FieldPropertyDefinitions
                .Select(d => (IFieldProperty)this.properties[d.PropertyName].Clone()).ToArray();
            return new Field(this.fieldDefinition, value, properties);
        }
    }
}
