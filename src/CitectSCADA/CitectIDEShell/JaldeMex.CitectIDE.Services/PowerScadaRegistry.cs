/*
 * Reads installation details from the local machine's registry under one fixed key path, opening
 * and disposing a key on each call. A missing key gives false or null rather than an exception.
 */
using Microsoft.Win32;

namespace JaldeMex.CitectIDE.Services
{
	/// <summary>
	///     Reads the installation of Power SCADA from the machine's registry.
	/// </summary>
	public static class PowerScadaRegistry {
		#region Private Fields

		private const string PowerScadaKeyPath = @"SOFTWARE\Schneider Electric\Power SCADA Expert";
		private const string BinPathValueName = "BinPath";
		private const string InstallDirectoryValueName = "InstallDirectory";
		#endregion

		#region Public Properties
		public static bool PowerScadaInstalled {
			get {
				using (var key = Registry.LocalMachine.OpenSubKey(PowerScadaKeyPath))
					return key != null;
			}
		}

		public static string PowerScadaBinPath {
			get { return GetValue(PowerScadaKeyPath, BinPathValueName); }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// The component's key is a subkey named by componentName under the fixed path.
		/// </summary>
		public static string GetPowerScadaComponentInstallDirectory(string componentName) {
			return GetValue(PowerScadaKeyPath + @"\" + componentName, InstallDirectoryValueName);
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Returns null when the key is absent or the value is not a string.
		/// </summary>
		private static string GetValue(string keyPath, string valueName) {
			using (var key = Registry.LocalMachine.OpenSubKey(keyPath))
				return key == null ? null : key.GetValue(valueName) as string;
		}
		#endregion
	}
}
