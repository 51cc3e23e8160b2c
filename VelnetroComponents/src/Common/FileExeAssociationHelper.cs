/*
 * Registers or removes a shell file association under HKEY_CLASSES_ROOT. The extension key points
 * to an application key that holds a description, an icon and open/edit commands. Each change is
 * followed by a shell notification.
 */
using System;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;
using Velnetro.Components.Win32;
using Velnetro.Components.Win32.Shlwapi;

namespace Velnetro.Components.Common
{
	public static class FileExeAssociationHelper
	{
		const string Win32ShellRegistry = "Shell";

		public static string GetAssociatedExe(string fileExtension)
		{
			return Utils.FileExtentionInfo(AssocStr.Executable, fileExtension);
		}

		public static bool IsAdministrator()
		{
			return new WindowsPrincipal(WindowsIdentity.GetCurrent())
				.IsInRole(WindowsBuiltInRole.Administrator);
		}

		public static void AddAssociate(
			string extension,
			string exePath,
			string appKey,
			string fileExtensionDesc)
		{
			using (var extsKey = Registry.ClassesRoot.CreateSubKey(extension))
				extsKey.SetValue(string.Empty, appKey);

			using (var appKeyKey = Registry.ClassesRoot.CreateSubKey(appKey))
			{
				appKeyKey.SetValue(string.Empty, fileExtensionDesc);

				using (var iconKey = appKeyKey.CreateSubKey("DefaultIcon"))
					iconKey.SetValue("", "\"" + exePath + "\",0");

				using(var shellKey = appKeyKey.CreateSubKey(Win32ShellRegistry))
				{
					using (var editKey = shellKey.CreateSubKey("edit"))
					using (var editCommandKey = editKey.CreateSubKey("command"))
						editCommandKey.SetValue("", "\"" + exePath + "\" \"%1\"");

					using (var openKey = shellKey.CreateSubKey("open"))
					using (var openCommandKey = openKey.CreateSubKey("command"))
						openCommandKey.SetValue("", "\"" + exePath + "\" \"%1\"");
				}
			}

			ShellChangeNotify();
		}

		public static void RemoveAssociate(string extension, string appKey)
		{
			var appKeyKey = Registry.ClassesRoot.OpenSubKey(appKey, true);
			if (appKeyKey != null)
				using (appKeyKey)
				{
					// Only the Shell subtree is removed; the application key with its description
					// and DefaultIcon remains. Passing false ignores a missing subtree.
					appKeyKey.DeleteSubKeyTree(Win32ShellRegistry, false);
				}

			// This overload throws when the extension key does not exist.
			Registry.ClassesRoot.DeleteSubKeyTree(extension);
			ShellChangeNotify();
		}

		static void ShellChangeNotify()
		{
			Shell32.SHChangeNotify(0x08000000, 0, IntPtr.Zero, IntPtr.Zero);
		}
	}
}
