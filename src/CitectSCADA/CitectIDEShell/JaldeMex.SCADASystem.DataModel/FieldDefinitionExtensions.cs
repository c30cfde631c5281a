/*
 * Formats and parses a field definition's repository link settings. One method joins the link
 * path, field and filter into a single readable reference. The other splits a filter of the form
 * name=value with a precompiled, culture-invariant regex. Both return a bool with out parameters.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace JaldeMex.SCADASystem
{
	/// <summary>
	///     Encapsulates Field Definition related specific extensions.
	/// </summary>
	public static class FieldDefinitionExtensions
	{
		#region Private Fields

		private const string RegexGroupFieldName = "field_name";
		private const string RegexGroupFieldValue = "field_value";

		/// <summary>
		/// The pattern is anchored at both ends and \w excludes '=' and spaces, so "TYPE=IO" gives
		/// TYPE and IO, while "TYPE = IO", "A=B=C" and "TYPE=" all fail.
		/// </summary>
		private static readonly Regex repositoryLinkFilterRegex = new Regex(
			string.Format(CultureInfo.InvariantCulture,
				"^(?<{0}>\\w+?)=(?<{1}>\\w+?)$", RegexGroupFieldName, RegexGroupFieldValue),
			RegexOptions.Compiled | RegexOptions.CultureInvariant);

		#endregion

		#region Public Methods

		/// <summary>
		///     Builds a description of the field's repository link from its path, field and filter.
		/// </summary>
		public static bool TryGetForeignLinkRef(this IFieldDefinition fieldDefinition,
			out string foreignLinkRef)
		{
			if (fieldDefinition == null) throw new ArgumentNullException("fieldDefinition");
			if (fieldDefinition.RepositoryLinkPath == null)
				throw new ArgumentException("fieldDefinition.RepositoryLinkPath should not be null");
			if (fieldDefinition.RepositoryLinkField == null)
				throw new ArgumentException("fieldDefinition.RepositoryLinkField should not be null");
			if (fieldDefinition.RepositoryLinkFilter == null)
				throw new ArgumentException("fieldDefinition.RepositoryLinkFilter should not be null");

			// An empty path is the only case that returns false; the null cases above throw
			// instead.
			if (!fieldDefinition.RepositoryLinkPath.Any())
			{
				foreignLinkRef = null;
				return false;
			}

			// A path of "A" and "B", field NAME and filter TYPE=IO gives Path:'A,B', Field:'NAME',
			// Filter:'TYPE=IO'.
			foreignLinkRef = string.Format(CultureInfo.InvariantCulture,
				"Path:'{0}', Field:'{1}', Filter:'{2}'",
				string.Join(",", fieldDefinition.RepositoryLinkPath),
				fieldDefinition.RepositoryLinkField,
				fieldDefinition.RepositoryLinkFilter);
			return true;
		}

		/// <summary>
		///     Parses <c>RepositoryLinkFilter</c> in the form "field=value",
		///     returning the field name and the value.
		/// </summary>
		public static bool TryParseRepositoryLinkFilter(this IFieldDefinition fieldDefinition,
			out string field, out string value)
		{
			var match = repositoryLinkFilterRegex.Match(fieldDefinition.RepositoryLinkFilter);
			if (!match.Success)
			{
				field = null;
				value = null;
				return false;
			}

			// The group names are the same constants used to build the pattern, so renaming one
			// keeps both in step.
			field = match.Groups[RegexGroupFieldName].Value;
			value = match.Groups[RegexGroupFieldValue].Value;
			return true;
		}

		#endregion
	}
}
