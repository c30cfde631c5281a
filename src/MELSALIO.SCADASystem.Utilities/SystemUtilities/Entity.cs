namespace JaldeMex.SCADASystem
{
    using System;
    using System.ComponentModel;
    using System.Dynamic;
    using System.Linq;
    using System.Collections.Generic;

    /// <summary>
    /// Entity under any system (CitectSCADA, Elvis, Database etc) that can have field values.
    /// </summary>
    /// <seealso cref="System.Dynamic.DynamicObject" />
    /// <seealso cref="JaldeMex.SCADASystem.IEntity" />
    public class Entity : DynamicObject, IEntity
    {
        /// <summary>
        /// One slot per index from 0 to the largest defined index. The array length never changes
        /// after construction.
        /// </summary>
        private readonly IEntityDefinition entityDefinition;
        private readonly IField[] fields;

        /// <summary>
        /// Initializes a new instance of the <see cref="Entity" /> class.
        /// Used for Citect Repository.
        /// </summary>
        /// <param name="entityId">The entity id.</param>
        /// <param name="entityDefinition">The entity definition.</param>
        /// <param name="nameValuePairs">The name value pairs.</param>
        public Entity(string entityId, IEntityDefinition entityDefinition, params Tuple<string, object>[] nameValuePairs)
        {
            if (entityId == null)
            {
                throw new ArgumentNullException("entityId");
            }

            if (entityDefinition == null)
            {
                throw new ArgumentNullException("entityDefinition");
            }
            
            this.entityDefinition = entityDefinition;

            this.Id = entityId;
            this.Error = new CitectError();

            // The largest field index plus one. For example, indexes 0 to 4 give 5 slots.
            int fieldArraySize = this.entityDefinition.CalculateFieldArraySize();
            var newFields = new List<IField>();
            // Every index below the size needs a field definition; a gap makes GetFieldDefinition
            // throw ArgumentException. Each field starts as an empty string.
            for (int i = 0; i < fieldArraySize; i++)
            {
                newFields.Add(new Field(this.entityDefinition.GetFieldDefinition(i), string.Empty));
            }

            this.fields = newFields.ToArray();

            // Names are matched ignoring case, and an unknown name throws ArgumentException. A
            // name given twice keeps the last value.
            foreach (var nameValuePair in nameValuePairs)
            {
                // Calls the set to use field max lengths.
                this[nameValuePair.Item1] = new Field(this.entityDefinition.GetFieldDefinition(nameValuePair.Item1), nameValuePair.Item2);
            }
        }

        /// <summary>
        /// Gets the associated definition.
        /// </summary>
        /// <value>
        /// The entity definition.
        /// </value>
        public string EntityDefinitionRef => this.entityDefinition.EntityDefinitionRef;

        /// <summary>
        /// Gets or sets the entity's ID field.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets an optional error associated with this entity. For example when loading an entity from disk.
        /// </summary>
        /// <value>
        /// The error.
        /// </value>
        public IError Error { get; set; }

        /// <summary>
        /// Gets the number of fields in the field array.
        /// </summary>
        /// <value>
        /// The length of the fields array.
        /// </value>
        public int FieldLength => this.fields.Length;

        /// <summary>
        /// Gets or sets an <see cref="IField" />. The setter will use the max field length if needed.
        /// </summary>
        /// <param name="fieldIndex">Index of the field.</param>
        /// <returns>The field.</returns>
        [Browsable(false)]
        public IField this[int fieldIndex]
        {
            get 
            {
                IFieldDefinition fieldDefinition;

                if (this.entityDefinition.TryGetFieldDefinition(fieldIndex, out fieldDefinition) == false)
                {
                    // We cannot throw here because it's being used everywhere.
                    return null;
                }

                // Any index that has a definition is below the array length, because the length is
                // the largest index plus one.
                return this.fields[fieldIndex];
            }

            set
            {
                // Unlike the getter, the setter throws ArgumentException for an index with no
                // definition.
                IFieldDefinition fieldDefinition = this.entityDefinition.GetFieldDefinition(fieldIndex);

                // Truncation changes the passed Field's value in place, and that same instance is
                // stored.
                this.fields[fieldIndex] = Entity.ProcessFieldSetValue(fieldDefinition, value);
            }
        }

        /// <summary>
        /// Gets or sets an <see cref="IField"/> with the specified field name.
        /// </summary>
        /// <param name="fieldDefinitionRef">Name of the field.</param>
        /// <returns>The field.</returns>
        [Browsable(false)]
        public IField this[string fieldDefinitionRef]
        {
            get 
            {
                IFieldDefinition fieldDefinition;

                if (this.entityDefinition.TryGetFieldDefinition(fieldDefinitionRef, out fieldDefinition) == false)
                {
                    // We cannot throw here because it's being used everywhere.
                    return null;
                }

                // Name lookup ignores case, so "tag" and "TAG" return the same field.
                return this.fields[fieldDefinition.Index];
            }

            set
            {
                // Unlike the getter, the setter throws ArgumentException for an unknown name.
                IFieldDefinition fieldDefinition = this.entityDefinition.GetFieldDefinition(fieldDefinitionRef);

                this.fields[fieldDefinition.Index] = Entity.ProcessFieldSetValue(fieldDefinition, value);
            }
        }

        /// <summary>
        /// Returns the enumeration of all dynamic member names.
        /// </summary>
        /// <returns>
        /// A sequence that contains dynamic member names.
        /// </returns>
        public override IEnumerable<string> GetDynamicMemberNames()
        {
            // Reports every defined field, including ones holding null, which TryGetMember reports
            // as failures.
            return entityDefinition.FieldDefinitions.Select(x => x.FieldDefinitionRef);
        }

        /// <summary>
        /// Implements the operation of getting a member. Implement this method to specify dynamic behavior for operations such as getting a value for a property.
        /// </summary>
        /// <param name="binder">Provides information about the object that called the dynamic operation
        /// The binder.Name property provides the name of the member on which the dynamic operation is performed.
        ///  For example, for the Console.WriteLine(sampleObject.SampleProperty) statement, where sampleObject is an instance of the class derived from the <see cref="T:System.Dynamic.DynamicObject" /> class,
        ///  binder.Name returns "SampleProperty". The binder.IgnoreCase property specifies whether the member name is case-sensitive.</param>
        /// <param name="result">The result of the get operation.
        /// For example, if the method is called for a property, you can assign the property value to <paramref name="result" />.</param>
        /// <returns>
        /// true if the operation is successful; otherwise, false.
        /// If this method returns false, the run-time binder of the language determines the behavior.
        /// (In most cases, run-time exceptions an exception is thrown.)
        /// </returns>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // The lookup ignores case, so e.Tag and e.TAG reach the same field.
            IField field = this[binder.Name.ToUpperInvariant()];
            if (field == null)
            {
                result = null;
                return false;
            }

            result = field.Value;
            // A field holding null fails the get, so reading it dynamically behaves like a missing
            // member.
            return result != null;
        }
        
        /// <summary>
        /// Implements the operation of setting a member. Implement this method to specify dynamic behavior for operations such as setting a value for a property.
        /// </summary>
        /// <param name="binder">
        /// Provides information about the member to which the value is being assigned.
        ///  For example, for the statement sampleObject.SampleProperty = "Test", where sampleObject is an instance of the class derived from the <see cref="T:System.Dynamic.DynamicObject" /> class, 
        ///  the binder.Name property provides the name of the member ("SampleProperty" to which the value is being assigned, 
        ///  and the binder.IgnoreCase property specifies whether the member name is case-sensitive.</param>
        /// <param name="value">The value to set to the member.
        /// For example, for sampleObject.SampleProperty = "Test", where sampleObject is an instance of the class derived from the <see cref="T:System.Dynamic.DynamicObject" /> class, 
        /// the <paramref name="value" /> is "Test".</param>
        /// <returns>
        /// true if the operation is successful; otherwise, false. 
        /// If this method returns false, the run-time binder of the language determines the behavior. 
        /// (In most cases, a language-specific run-time exception is thrown.)
        ///  </returns>
        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            IField field = this[binder.Name.ToUpperInvariant()];
            if (field == null)
            {
                return false;
            }

            // Writes the value directly, without the max-length truncation the indexer setters
            // apply.
            field.Value = value;
            return true;
        }

        /// <summary>
        /// Clones this entity.
        /// </summary>
        /// <returns>A clone.</returns>
        public IEntity Clone()
        {
            // The clone starts from default fields and a fresh CitectError; Error is not copied.
            // Each field is then replaced by a clone, so no Field instance is shared.
            var entity = new Entity(this.Id, this.entityDefinition);
            foreach (var fieldDefinition in this.entityDefinition.FieldDefinitions)
            {
                entity[fieldDefinition.FieldDefinitionRef] = this[fieldDefinition.FieldDefinitionRef].Clone();
            }

            return entity;
        }

        // Enforces field max sizes set in the field defintions.
        private static IField ProcessFieldSetValue(IFieldDefinition fieldDefinition, IField field)
        {
            // Only string values are cut; other types pass through untouched. For example,
            // MaxLength 4 turns "ABCDEF" into "ABCD".
            string textValue = field.Value as string;
            if (textValue != null)
            {
                // Set value null is handled by base.
                string value = textValue.Length <= fieldDefinition.MaxLength ? textValue : textValue.Substring(0, fieldDefinition.MaxLength);

                field.Value = value;
            }

            return field;
        }
    }
}
