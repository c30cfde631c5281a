/*
 * Tests entities built from a stub definition. Field lookups by reference ignore case, and an
 * index past the definition gives null. Dynamic member access reads and writes fields but throws
 * for unknown names. Values are cut to the field's maximum length, clones get separate fields, and
 * field properties come from the field or from its definition's defaults.
 */
using System;
using JaldeMex.SCADASystem.Stubs;
using Microsoft.CSharp.RuntimeBinder;
using Xunit;

namespace JaldeMex.SCADASystem.Tests
{
	public class EntityTests
	{
		/// <summary>
		/// NAME holds at most 8 characters and COMMENT at most 16; the length-cutting test depends
		/// on these limits.
		/// </summary>
		private readonly StubFieldDefinition name = new StubFieldDefinition("NAME", 0, 8);
		private readonly StubFieldDefinition comment = new StubFieldDefinition("COMMENT", 1, 16);
		private readonly IEntityDefinition tags;

		public EntityTests()
		{
			// COMMENT gets two property definitions whose defaults, false and "kW", a Field falls
			// back to when no property of that name is passed to it.
			comment.FieldPropertyDefinitions = new[]
			{
				new StubFieldPropertyDefinition("Linked", new StubFieldProperty<bool>(false)),
				new StubFieldPropertyDefinition("Units", new StubFieldProperty<string>("kW"))
			};
			tags = new StubEntityDefinition("VARIABLE", "Variable Tags", name, comment);
		}

		/// <summary>
		/// References are passed as "name" and "Comment" to show that CreateEntity matches them to
		/// NAME and COMMENT regardless of case.
		/// </summary>
		private IEntity Tag(string tagName, object tagComment)
		{
			return tags.CreateEntity(Tuple.Create("name", (object)tagName), Tuple.Create("Comment", tagComment));
		}

		[Fact]
		public void GivesFieldsByNameIndexAndDynamically()
		{
			var entity = Tag("PUMP", "Main pump");

			Assert.Equal("PUMP", entity["nAmE"].Value);
			Assert.Equal("Main pump", entity[1].Value);
			Assert.Equal("VARIABLE", entity.EntityDefinitionRef);
			// UNITS names a property of COMMENT, not a field, so the lookup gives null; index 2 is
			// past the two fields.
			Assert.Null(entity["UNITS"]);
			Assert.Null(entity[2]);

			dynamic dynamicEntity = entity;
			Assert.Equal("Main pump", dynamicEntity.Comment);
			dynamicEntity.name = "VALVE";
			Assert.Equal("VALVE", entity["NAME"].Value);
			// An unknown name throws the binder's exception on both read and write, instead of
			// adding a member.
			Assert.Throws<RuntimeBinderException>(() => dynamicEntity.Units);
			Assert.Throws<RuntimeBinderException>(() => dynamicEntity.Units = "kW");

			// A default entity has one field per definition field, each holding an empty string.
			var defaultEntity = tags.CreateDefaultEntity();
			Assert.Equal(string.Empty, defaultEntity["NAME"].Value);
			Assert.Equal(2, defaultEntity.FieldLength);
		}

		[Fact]
		public void CutsValuesToMaxLengthOnCreateAndSet()
		{
			// PUMP_STATION_1 has 14 characters; NAME keeps the first 8, PUMP_STA.
			var entity = Tag("PUMP_STATION_1", "Main pump");
			Assert.Equal("PUMP_STA", entity["NAME"].Value);

			// A value given through a new Field is cut too: the 30-character comment keeps its
			// first 16, "Main pump of the".
			entity[1] = new Field(comment, "Main pump of the north station");
			Assert.Equal("Main pump of the", entity["COMMENT"].Value);
		}

		[Fact]
		public void ClonesValuesIntoNewFields()
		{
			var original = Tag("PUMP", "Main pump");
			// Id is not a field, so checking it on the clone shows that Clone copies it as well.
			original.Id = "7";

			var clone = original.Clone();
			Assert.Equal("7", clone.Id);
			Assert.True(new EntityFieldComparer().Equals(original, clone));

			// Changing a field value on the clone, or replacing one of its fields, leaves the
			// original as it was, so the clone does not share Field objects with it.
			clone["COMMENT"].Value = "Spare pump";
			clone["NAME"] = new Field(name, "PUMP_STATION_2");
			Assert.Equal("Main pump", original["COMMENT"].Value);
			Assert.Equal("PUMP", original["NAME"].Value);
		}

		[Fact]
		public void ComparesEntitiesFieldByField()
		{
			var comparer = new EntityFieldComparer();
			var pump = Tag("PUMP", "Main pump");
			var otherDefinition = new StubEntityDefinition("TREND", "Trend Tags", name, comment);

			Assert.True(comparer.Equals(pump, Tag("PUMP", "Main pump")));
			Assert.False(comparer.Equals(pump, Tag("PUMP", "Spare pump")));
			// The field values are the same but the definition reference differs, so the comparer
			// also checks EntityDefinitionRef.
			Assert.False(comparer.Equals(pump, otherDefinition.CreateEntity(Tuple.Create("NAME", (object)"PUMP"), Tuple.Create("COMMENT", (object)"Main pump"))));
			// A null comment equals only another null comment, and a null entity equals only null.
			Assert.False(comparer.Equals(Tag("PUMP", null), pump));
			Assert.True(comparer.Equals(Tag("PUMP", null), Tag("PUMP", null)));
			Assert.False(comparer.Equals(pump, null));
			Assert.True(comparer.Equals(null, null));
		}

		[Fact]
		public void FieldPropertiesComeGivenOrFromTheDefinition()
		{
			// The one property passed in supplies Linked; Units is not given, so it takes the
			// definition's default "kW".
			var field = new Field(comment, "Main pump", new StubFieldProperty<bool>(true));

			Assert.True(field.GetFieldProperty<bool>("linked"));
			Assert.Equal("kW", field.GetFieldProperty<string>("Units"));

			var clone = field.Clone();
			Assert.Equal("Main pump", clone.Value);
			Assert.True(clone.GetFieldProperty<bool>("Linked"));
			Assert.Equal("kW", clone.GetFieldProperty<string>("Units"));

			// SetFieldProperty changes only this field: the earlier clone keeps true and "kW", a
			// new clone takes "MW", and a fresh Field still starts from the default.
			field.SetFieldProperty("Linked", false);
			field.SetFieldProperty("Units", "MW");
			Assert.False(field.GetFieldProperty<bool>("Linked"));
			Assert.Equal("MW", field.GetFieldProperty<string>("Units"));
			Assert.True(clone.GetFieldProperty<bool>("Linked"));
			Assert.Equal("kW", clone.GetFieldProperty<string>("Units"));
			Assert.Equal("MW", field.Clone().GetFieldProperty<string>("Units"));
			Assert.Equal("kW", new Field(comment, "Spare pump").GetFieldProperty<string>("Units"));
		}

		[Fact]
		public void ExtensionsFindProjectNamesAndFieldDefinitions()
		{
			Assert.Equal("Plant", Sample.Project("1", "Plant").GetProjectName());
			Assert.Same(comment, tags.GetFieldDefinition("comment"));
			Assert.Same(comment, tags.GetFieldDefinition(1));
			// An unknown reference or index throws ArgumentException here, unlike the entity
			// indexer, which gives null.
			Assert.Throws<ArgumentException>(() => tags.GetFieldDefinition("UNITS"));
			Assert.Throws<ArgumentException>(() => tags.GetFieldDefinition(2));
		}
	}
}
