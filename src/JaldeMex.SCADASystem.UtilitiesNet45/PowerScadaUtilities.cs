/*
 * Finds where PowerScada tools are installed and checks whether each tool's executable is present.
 * When the registry reports PowerScada as installed, the static constructor runs every check once
 * to fill the path properties and records the current Windows user. Three checks use the shared
 * bin folder and return false when PowerScada is not installed; the other four look up their own
 * component folder by name. Each check sets its path property before testing the file, so a path
 * can be set while the check returns false.
 */
using JaldeMex.CitectIDE.Services;
using System.IO;
using System.Security.Principal;

namespace JaldeMex.SCADASystem
{
	public static class PowerScadaUtilities {
		#region Private Fields

		private const string ProfileEditorExe = "ProfileEditor.exe";
		private const string OneLineConfigExe = "OneLineConfig.exe";
		private const string ProfileAutomationExe = "ProfileAutomationUtility.exe";

		private const string ProjectSetupExe = "RapidDeploymentWizard.exe";

		private const string PowerScadaMigrationUtilityExe = "PSEMigrationUtility.exe";
		private const string ConfiguratorExe = "Configurator.exe";
		private const string TemplateEditorExe = "TemplateEditor.exe";
		#endregion

		#region Constructor
		/// <summary>
		/// When PowerScada is not installed, every path property and CurrentLoggedOnUser stay null
		/// until a check is called directly. The constructor ignores the check results and keeps
		/// only the paths they set.
		/// </summary>
		static PowerScadaUtilities() {
			if (!PowerScadaRegistry.PowerScadaInstalled)
				return;

			IsConfigurationUtilityInstalled();
			IsDeviceProfileEditorInstalled();
			IsIoDeviceManagerInstalled();
			IsLiveViewInstalled();
			IsOneLineConfigInstalled();
			IsPowerScadaMigrationUtilityInstalled();
			IsRapidDeploymentWizardInstalled();

			GetCurrentLoggedOnUser();
		}
		#endregion

		public static string DeviceProfileEditorPath { get; set; }
		public static string OneLineConfigPath { get; set; }
		public static string IoDeviceManagerPath { get; set; }
		public static string RapidDeploymentWizardPath { get; set; }
		public static string PowerScadaMigrationUtilityPath { get; set; }
		public static string LiveViewTemplateEditorPath { get; set; }
		public static string ConfigurationUtilityPath { get; set; }
		public static string CurrentLoggedOnUser { get; set; }

		#region Public Methods
		public static bool IsPowerScadaInstalled() {
			return PowerScadaRegistry.PowerScadaInstalled;
		}

		public static bool IsIoDeviceManagerInstalled() {
			if (!IsPowerScadaInstalled())
				return false;

			if (string.IsNullOrWhiteSpace(PowerScadaRegistry.PowerScadaBinPath))
				return false;

			// The path is the bin folder itself, and it stays set even when the executable is
			// missing.
			IoDeviceManagerPath = PowerScadaRegistry.PowerScadaBinPath;
			// The file tested here is ProfileAutomationUtility.exe in the bin folder.
			return File.Exists(Path.Combine(IoDeviceManagerPath, ProfileAutomationExe));
		}

		public static bool IsRapidDeploymentWizardInstalled() {
			if (!IsPowerScadaInstalled())
				return false;

			if (string.IsNullOrWhiteSpace(PowerScadaRegistry.PowerScadaBinPath))
				return false;

			RapidDeploymentWizardPath = PowerScadaRegistry.PowerScadaBinPath;
			return File.Exists(Path.Combine(RapidDeploymentWizardPath, ProjectSetupExe));
		}

		public static bool IsPowerScadaMigrationUtilityInstalled() {
			if (!IsPowerScadaInstalled())
				return false;

			if (string.IsNullOrWhiteSpace(PowerScadaRegistry.PowerScadaBinPath))
				return false;

			PowerScadaMigrationUtilityPath = PowerScadaRegistry.PowerScadaBinPath;
			return File.Exists(Path.Combine(PowerScadaMigrationUtilityPath, PowerScadaMigrationUtilityExe));
		}

		public static bool IsOneLineConfigInstalled() {
			// This check does not call IsPowerScadaInstalled. The property takes whatever the
			// lookup returns, which may be null or whitespace.
			OneLineConfigPath = PowerScadaRegistry.GetPowerScadaComponentInstallDirectory("One-Line Configuration Utility");
			if (string.IsNullOrWhiteSpace(OneLineConfigPath)) return false;

			var path = Path.Combine(OneLineConfigPath, OneLineConfigExe);
			return File.Exists(path);
		}

		public static bool IsDeviceProfileEditorInstalled() {
			DeviceProfileEditorPath = PowerScadaRegistry.GetPowerScadaComponentInstallDirectory("Profile Editor");
			if (string.IsNullOrWhiteSpace(DeviceProfileEditorPath)) return false;

			var path = Path.Combine(DeviceProfileEditorPath, ProfileEditorExe);
			return File.Exists(path);
		}

		public static bool IsConfigurationUtilityInstalled() {
			ConfigurationUtilityPath = PowerScadaRegistry.GetPowerScadaComponentInstallDirectory("Configurator");
			if (string.IsNullOrWhiteSpace(ConfigurationUtilityPath)) return false;

			var path = Path.Combine(ConfigurationUtilityPath, ConfiguratorExe);
			return File.Exists(path);
		}

		public static bool IsLiveViewInstalled() {
			var liveViewPath = PowerScadaRegistry.GetPowerScadaComponentInstallDirectory("LiveView");
			// Only this check turns a missing folder into string.Empty rather than keeping the
			// lookup result.
			if (string.IsNullOrWhiteSpace(liveViewPath)) {
				LiveViewTemplateEditorPath = string.Empty;
				return false;
			}

			// The editor sits one folder down; for example, C:\X\LiveView gives
			// C:\X\LiveView\TemplateEditor\TemplateEditor.exe as the file tested.
			LiveViewTemplateEditorPath = Path.Combine(liveViewPath, "TemplateEditor");

			var path = Path.Combine(LiveViewTemplateEditorPath, TemplateEditorExe);
			return File.Exists(path);
		}

		#endregion

		#region Private Methods
		private static void GetCurrentLoggedOnUser() {
			CurrentLoggedOnUser = WindowsIdentity.GetCurrent().Name;
		}
		#endregion
	}
}
