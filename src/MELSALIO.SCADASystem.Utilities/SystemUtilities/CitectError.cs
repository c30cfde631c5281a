/*
 * Plain error record whose parameterless constructor sets a no-error, info-severity state with
 * empty strings and an empty inner-error list; the other constructors chain to it, so any property
 * they leave unset keeps those defaults.
 */
using System.Collections.Generic;

namespace JaldeMex.SCADASystem
{
    public class CitectError : IError
    {
        public CitectError()
        {
            this.ErrorCode = ErrorCode.NoError;
            this.HResult = 0;
            this.Severity = ErrorSeverity.Info;
            this.Message = string.Empty;
            this.ProjectName = string.Empty;
            this.EntityDefinitionRef = string.Empty;
            this.InnerErrors = new List<IError>();
        }

        /// <summary>
        /// Only the code is overridden, so HResult stays 0, severity stays Info and every string
        /// stays empty.
        /// </summary>
        public CitectError(ErrorCode errorCode) : this ()
        {
            this.ErrorCode = errorCode;
        }

        public CitectError(ErrorCode errorCode, int hresult, ErrorSeverity severity, string message, string projectName, string entityDefinitionRef) : this ()
        {
            this.ErrorCode = errorCode;
            this.HResult = hresult;
            this.Severity = severity;
            this.Message = message;
            this.ProjectName = projectName;
            this.EntityDefinitionRef = entityDefinitionRef;
            this.InnerErrors = new List<IError>();
        }

        public ErrorCode ErrorCode { get; set; }
        public int HResult { get; set; }
        public ErrorSeverity Severity { get; set; }
        public string Message { get; set; }
        public string ProjectName { get; set; }
        public string EntityDefinitionRef { get; set; }
        /// <summary>
        /// Settable, so callers can replace the default empty list with their own read-only
        /// collection.
        /// </summary>
        public IReadOnlyCollection<IError> InnerErrors { get; set; }
    }
}
