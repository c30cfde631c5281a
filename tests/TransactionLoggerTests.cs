/*
 * Tests that CitectTransactionLogger writes each processed transaction to a new file in the change
 * log folder, with a limit of 2, and removes the oldest file. The line is tab-separated: type, +,
 * error code, project, the definition's title instead of its reference, primary key, then each
 * changed field as display name, old value -> new value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using JaldeMex.SCADASystem.Stubs;
using Xunit;

namespace JaldeMex.SCADASystem.Tests
{
	public sealed class TransactionLoggerTests : IDisposable
	{
		private readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public void Dispose()
		{
			Directory.Delete(root, true);
		}

		[Fact]
		public void WritesEachTransactionToANewFileInTheFolderAndTrimsTheOldest()
		{
			var folder = Path.Combine(root, ScadaSystemConstants.ChangeLogsSubFolder);
			var comment = new StubFieldDefinition("COMMENT", 1, 48) { DisplayName = "Comment" };
			var tags = new StubEntityDefinition("VARIABLE", "Variable Tags", new StubFieldDefinition("NAME", 0, 79), comment);
			var logger = new CitectTransactionLogger(folder, 2, new List<IEntityDefinition> { Sample.ProjectDefinition, tags });
			var record = new EntityTransaction
			{
				Type = "Update",
				Error = new CitectError(),
				ProjectName = "Plant",
				EntityDefinitionRef = "VARIABLE",
				PrimaryKey = "PUMP",
				OldFields = new Dictionary<string, object> { { "COMMENT", "Main pump" } },
				NewFields = new Dictionary<string, object> { { "COMMENT", "Spare pump" }, { "NAME", "PUMP" } }
			};

			logger.ProcessTransaction(new[] { record }, record.Error);

			var first = Assert.Single(Directory.GetFiles(folder));
			Assert.StartsWith("dbf-", Path.GetFileName(first));
			// NAME, given only among the new values, does not appear in the line.
			Assert.Equal(new[] { "Update\t+\tNoError\tPlant\tVariable Tags\tPUMP\tComment: Main pump -> Spare pump\t" }, File.ReadAllLines(first));

			for (var i = 0; i < 3; i++)
			{
				// The pauses keep the calls apart in time, so the first file is clearly the
				// oldest.
				Thread.Sleep(20);
				logger.ProcessTransaction(new[] { record }, record.Error);
			}

			var files = Directory.GetFiles(folder);
			Assert.DoesNotContain(first, files);
			// Four files were written in all, so fewer than four left, without the first, shows
			// that old files were removed.
			Assert.True(files.Length < 4);
		}
	}
}
