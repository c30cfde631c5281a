/*
 * Writes each processed transaction to its own tab-separated UTF-16 log file in a fixed folder and
 * trims older log files. ProcessTransaction ensures the folder exists, prunes old files, then
 * creates a new timestamped file with one line per record built by FormatRecord and FormatFields.
 * Records are matched by EntityDefinitionRef to the definitions given at construction, which
 * supply the entity title and field display names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace JaldeMex.SCADASystem
{
    /// <summary>
    /// Writes transaction records to a log file
    /// </summary>
    public class CitectTransactionLogger : ITransactionProcessor
    {
        private readonly string folder;
        private readonly int numOfFilesToKeepInHistory;
        private readonly List<IEntityDefinition> entityDefinitions;

        /// <summary>
        /// Initializes a new instance of the <see cref="CitectTransactionLogger"/> class.
        /// </summary>
        /// <param name="folder">The folder.</param>
        /// <param name="numOfFilesToKeepInHistory">The number of files to keep in history.</param>
        public CitectTransactionLogger(string folder, int numOfFilesToKeepInHistory, List<IEntityDefinition> entityDefinitions)
        {
            this.folder = folder;
            this.numOfFilesToKeepInHistory = numOfFilesToKeepInHistory;
            this.entityDefinitions = entityDefinitions;

            // The folder is created up front, and ProcessTransaction repeats the check so that a
            // folder removed later is recreated.
            this.CreateFolder();
        }

        /// <summary>
        /// Processes a transaction.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        /// <param name="error">The error.</param>
        public void ProcessTransaction(IEnumerable<EntityTransaction> transaction, IError error)
        {
            this.CreateFolder();
            // Pruning runs before the new file is written, so the file created in this call is
            // never deleted by it.
            this.RemoveOldFiles();

            var filePath = this.GetNewFileName();

            // FileMode.Create overwrites any file with the same name, for example when two calls
            // fall in the same millisecond.
            using (var file = new StreamWriter(new FileStream(filePath, FileMode.Create), Encoding.Unicode))
            {
                foreach (var record in transaction)
                {
                    file.WriteLine(this.FormatRecord(record));
                }
            }
        }

        private void CreateFolder()
        {
            if (!Directory.Exists(this.folder))
            {
                Directory.CreateDirectory(this.folder);
            }
        }

        private void RemoveOldFiles()
        {
            var files = Directory.GetFiles(this.folder, "dbf-*.log", SearchOption.TopDirectoryOnly)
                .OrderBy(f => new FileInfo(f).CreationTime)
                .ToList();

            // Only top-level files matching dbf-*.log count, oldest creation time first; with a
            // history of 3 and 5 such files, the 2 oldest are deleted, leaving 3 before the new
            // file is added.
            if (files.Count >= this.numOfFilesToKeepInHistory)
            {
                files.Take(files.Count - this.numOfFilesToKeepInHistory).ToList().ForEach(File.Delete);
            }
        }

        private string GetNewFileName()
        {
            return Path.Combine(this.folder, "dbf-" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss-fff") + ".log");
        }

        private string FormatRecord(EntityTransaction record)
        {
            // First throws InvalidOperationException if no definition has the record's
            // EntityDefinitionRef.
            var entityDefinition = this.entityDefinitions.First(def => def.EntityDefinitionRef == record.EntityDefinitionRef);

            // The line holds type, + or - for success, error code, project, entity title, primary
            // key and field changes, separated by tabs; record.Error must not be null.
            return record.Type + "\t"
                         + (record.Error.ErrorCode == ErrorCode.NoError ? "+" : "-") + "\t"
                         + record.Error.ErrorCode + "\t"
                         + record.ProjectName + "\t"
                         + entityDefinition.Title + "\t"
                         + record.PrimaryKey + "\t"
                         + this.FormatFields(record, entityDefinition);
        }

        private string FormatFields(EntityTransaction record, IEntityDefinition entityDefinition)
        {
            var result = string.Empty;

            if (record.NewFields == null)
            {
                return result;
            }

            // Only fields present in both the old and new values are written, each as
            // "DisplayName: old -> new" followed by a tab; with no old values the result stays
            // empty.
            if (record.NewFields != null && record.OldFields != null)
            {
                foreach (var field in record.NewFields)
                {
                    if (record.OldFields.ContainsKey(field.Key))
                    {
                        result += entityDefinition.FieldDefinitions.First(f => f.FieldDefinitionRef == field.Key).DisplayName + ": " + record.OldFields[field.Key] + " -> " + field.Value + "\t";
                    }
                }
            }

            return result;
        }
    }
}
