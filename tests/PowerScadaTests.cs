/*
 * Tests PowerScadaUtilities against a Power SCADA Expert key written under HKEY_LOCAL_MACHINE and
 * against folders in a fresh temporary directory. Paths come from BinPath and from each
 * component's InstallDirectory value. A component is reported installed while the key exists and
 * its folder holds the expected executable; LiveView's folder has none, so it is not. Dispose
 * removes both the key and the folder, so the test needs rights to write the machine registry.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace JaldeMex.SCADASystem.Tests
{
	public sealed class PowerScadaTests : IDisposable
	{
		private const string PowerScadaKeyPath = @"SOFTWARE\Schneider Electric\Power SCADA Expert";

		private readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public void Dispose()
		{
			// The false argument keeps cleanup from throwing when the test has already deleted the
			// key.
			Registry.LocalMachine.DeleteSubKeyTree(PowerScadaKeyPath, false);
			Directory.Delete(root, true);
		}

		private string Folder(string name, string executable)
		{
			var folder = Directory.CreateDirectory(Path.Combine(root, name)).FullName;
			// A null executable leaves the folder empty, as with LiveView here.
			if (executable != null)
			{
				File.WriteAllText(Path.Combine(folder, executable), string.Empty);
			}
			return folder;
		}

		[Fact]
		public void FindsTheComponentsInstalledWhileTheProductKeyIsThere()
		{
			// Written before the first use of PowerScadaUtilities: its static constructor reads them once.
			var bin = Folder("bin", "RapidDeploymentWizard.exe");
			var profileEditor = Folder("ProfileEditor", "ProfileEditor.exe");
			using (var key = Registry.LocalMachine.CreateSubKey(PowerScadaKeyPath))
			{
				key.SetValue("BinPath", bin);
				key.CreateSubKey("Profile Editor").SetValue("InstallDirectory", profileEditor);
				key.CreateSubKey("LiveView").SetValue("InstallDirectory", Folder("LiveView", null));
			}

			Assert.True(PowerScadaUtilities.IsPowerScadaInstalled());
			Assert.False(string.IsNullOrEmpty(PowerScadaUtilities.CurrentLoggedOnUser));
			Assert.Equal(bin, PowerScadaUtilities.RapidDeploymentWizardPath);
			Assert.Equal(profileEditor, PowerScadaUtilities.DeviceProfileEditorPath);
			Assert.True(PowerScadaUtilities.IsRapidDeploymentWizardInstalled());
			Assert.True(PowerScadaUtilities.IsDeviceProfileEditorInstalled());
			Assert.False(PowerScadaUtilities.IsIoDeviceManagerInstalled());
			Assert.False(PowerScadaUtilities.IsPowerScadaMigrationUtilityInstalled());
			Assert.False(PowerScadaUtilities.IsOneLineConfigInstalled());
			Assert.False(PowerScadaUtilities.IsConfigurationUtilityInstalled());
			Assert.False(PowerScadaUtilities.IsLiveViewInstalled());
			// The template editor path is LiveView's InstallDirectory plus TemplateEditor, even
			// though LiveView is not reported installed.
			Assert.Equal(Path.Combine(root, "LiveView", "TemplateEditor"), PowerScadaUtilities.LiveViewTemplateEditorPath);

			// The executables stay on disk, so the checks turning false afterwards shows that they
			// look at the registry key again, not only at what was read on first use.
			Registry.LocalMachine.DeleteSubKeyTree(PowerScadaKeyPath);

			Assert.False(PowerScadaUtilities.IsPowerScadaInstalled());
			Assert.False(PowerScadaUtilities.IsRapidDeploymentWizardInstalled());
			Assert.False(PowerScadaUtilities.IsDeviceProfileEditorInstalled());
			Assert.False(PowerScadaUtilities.IsLiveViewInstalled());
		}
	}
}
