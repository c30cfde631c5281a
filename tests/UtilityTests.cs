/*
 * Tests three helpers. ExpirableCache forgets values after its expiry time. DictionaryToDynamic
 * reads and writes dictionary entries as dynamic members and refuses an empty dictionary. The
 * repository link helpers of a field definition describe its link and split its filter.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using JaldeMex.SCADASystem.Stubs;
using Xunit;

namespace JaldeMex.SCADASystem.Tests
{
	public class UtilityTests
	{
		[Fact]
		public void CacheForgetsValuesAfterTheirExpiryTime()
		{
			using (var cache = new ExpirableCache<string>("entities", TimeSpan.FromMilliseconds(100)))
			{
				string value;
				cache.Set("PUMP", "Main pump");

				Assert.True(cache.TryGet("PUMP", out value));
				Assert.Equal("Main pump", value);
				Assert.False(cache.TryGet("VALVE", out value));

				// Waiting three times the 100 ms expiry leaves room for timer delay before the
				// entry must be gone.
				Thread.Sleep(300);
				Assert.False(cache.TryGet("PUMP", out value));
			}
		}

		[Fact]
		public void DictionaryIsReadAndWrittenDynamically()
		{
			var values = new Dictionary<string, object> { { "Name", "PUMP" } };
			dynamic tag = new DictionaryToDynamic(values);

			Assert.Equal("PUMP", tag.Name);
			// Setting an unknown member adds it to the wrapped dictionary rather than failing.
			tag.Units = "kW";
			Assert.Equal("kW", values["Units"]);
			Assert.Throws<ArgumentException>(() => new DictionaryToDynamic(new Dictionary<string, object>()));
		}

		[Fact]
		public void DescribesAndParsesRepositoryLinks()
		{
			var unit = new StubFieldDefinition("UNIT", 0, 16)
			{
				RepositoryLinkPath = new[] { ScadaSystemConstants.IODeviceRepository, "NAME" },
				RepositoryLinkField = "NAME",
				RepositoryLinkFilter = "PROTOCOL=MODBUS"
			};
			string linkRef, field, value;

			Assert.True(unit.TryGetForeignLinkRef(out linkRef));
			// The path parts are joined by a comma and quoted with the field and filter; the first
			// part reads back as UNITS.
			Assert.Equal("Path:'UNITS,NAME', Field:'NAME', Filter:'PROTOCOL=MODBUS'", linkRef);
			// The filter splits at '=' into field and value; without '=' the split fails and field
			// is null.
			Assert.True(unit.TryParseRepositoryLinkFilter(out field, out value));
			Assert.Equal("PROTOCOL", field);
			Assert.Equal("MODBUS", value);

			unit.RepositoryLinkFilter = "PROTOCOL MODBUS";
			Assert.False(unit.TryParseRepositoryLinkFilter(out field, out value));
			Assert.Null(field);

			unit.RepositoryLinkPath = new string[0];
			Assert.False(unit.TryGetForeignLinkRef(out linkRef));
			Assert.Null(linkRef);

			unit.RepositoryLinkField = null;
			// Even with an empty path, a null link field throws ArgumentException instead of
			// giving false.
			Assert.Throws<ArgumentException>(() => unit.TryGetForeignLinkRef(out linkRef));
		}
	}
}
