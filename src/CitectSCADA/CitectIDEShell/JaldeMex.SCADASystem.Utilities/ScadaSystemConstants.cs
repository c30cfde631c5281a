/*
 * Holds the fixed strings this SCADA layer uses for dbf file names, entity definition references,
 * error type values, column names, a project tree property, repository names and a change-log
 * folder, plus one integer limit. Every member is const, so other assemblies copy the values in
 * when they compile and must be rebuilt to see a change.
 */
namespace JaldeMex.SCADASystem
{
	public class ScadaSystemConstants
	{
		#region Dbf file names

		public const string HelpDbf = "HELP";
		public const string ScadaHelpDbf = "SCADAHELP";

		#endregion

		#region Entity definition

		public const string IncludeEntityDefinitionRef = "INCLUDE";

		#endregion

		#region Error definition

		public const string ErrorTypeWarning = "WARNING";
		public const string ErrorTypeError = "ERROR";
		public const string ErrorTypeFatal = "FATAL";

		#endregion

		#region Field definition

		public const string ProjectColumnName = "PROJECTNAME";
		public const string NameColumnName = "NAME";
		public const string PasswordColumnName = "PASSWORD";
		public const string PasswordVersionColumnName = "PWD_VER";
		public const string SeedColumnName = "SEED";
		/// <summary>
		/// This value is mixed case, unlike the upper-case column names around it, so a
		/// case-sensitive comparison must use it exactly as written.
		/// </summary>
		public const string IsCompiledColumnName = "IsCompiled";
		public const string ErrorTypeColumnName = "E_TYPE";
		public const string LinkedField = "LINKED";

		public const string EditCode = "EDITCODE";
		public const string DatabaseType = "DRIVERID";
		public const string LastVarMod = "LASTVARMOD";
		public const string ReportField = "REPORT";

		#endregion

		#region Project tree extra propery names

		public const string ProjectPathField = "Path";

		#endregion

		#region Repository definition

		public const string FunctionListRepository = "FUNCTIONLIST";
		public const string DrvTypeRepository = "DRVTYPE";
		public const string PortsRepository = "PORTS";
		public const string UsersRepository = "USERS";
		public const string PagesRepository = "PAGES";
		public const string ErrorLogRepository = "ERRLOG";
		public const string ClusterRepository = "CLUSTER";
		public const string NetworkAddressRepository = "NETADDR";
		public const string AlarmServerRepository = "ALMSRV";
		public const string TrendServerRepository = "TRNSRV";
		public const string ReportServerRepository = "REPSRV";
		public const string IoServerRepository = "SCANNER";
		public const string OpcDaServerRepository = "OPCSRV";
		public const string EwsServerRepository = "EWSSRV";
		public const string ComputerRepository = "COMPUTER";
		public const string IODeviceRepository = "UNITS";
		public const string DevicesRepository = "DEVICES";
		public const string GroupsRepository = "GROUPS";
		/// <summary>
		/// This is a folder name, not a repository name, even though it sits in this region.
		/// </summary>
		public const string ChangeLogsSubFolder = "ChangeLogs";
		#endregion

		/// <summary>
		/// This is the only int here; nothing in this class enforces the count.
		/// </summary>
		public const int MaxChangeLogsFiles = 1000;
	}
}
