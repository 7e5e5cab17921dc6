/*
 * Wraps a help-viewer invoker behind static state. InitializeHelpSystem reads the help root and
 * extractor paths from a local-machine registry key and initializes the provider; helpInitialized
 * becomes true only when this succeeds. ShowHelp and CloseHelpSystem do nothing until then. An id
 * set through overrideHelp replaces every later ShowHelp id.
 */
using System;
using Microsoft.Win32;

using BelneLia.HtmlHelp.StrongNameInvoke;

namespace BelneLia.ATULogger
{
	public class HtmlHelp
	{
		private static HtmlHelpStrongNameInvoker helpProvider = null;

		private static string helpRoot = null;
		private static string helpExtractor = null;
		private static bool helpInitialized = false;

		/// <summary>
		/// -1 means no override; any value of zero or more wins over the caller's id.
		/// </summary>
		private static int overrideHelpNum = -1;

		public static void InitializeHelpSystem()
		{
			helpInitialized = false;
			helpProvider = new HtmlHelpStrongNameInvoker();
			if (helpProvider == null)
			{
				return;
			}
			RegistryKey AUUsrDataRegKey = Registry.LocalMachine.OpenSubKey(ProductAttributes.sRegistrySettingLocation + ProductAttributes.sProductVersion);

			if (AUUsrDataRegKey != null)
			{
				try
				{
					// A missing value makes GetValue return null, so ToString throws and the catch
					// returns with help left uninitialized. The finally block still closes the
					// key.
					helpRoot = (AUUsrDataRegKey.GetValue("HtmlHelpRoot")).ToString();
					helpExtractor = (AUUsrDataRegKey.GetValue("HtmlHelpExtractor")).ToString();
				}
				catch
				{
					Console.WriteLine("Unable to retrieve html help registry keys");
					return;
				}
				finally
				{
					AUUsrDataRegKey.Close();
				}

				helpProvider.HtmlHelpInitWrap("Aspen Utilities Planner Data Editors", ProductAttributes.ExternalVersion, ProductAttributes.sProductVersion, helpRoot, "Aspen Utilities Planner Data Editors", helpExtractor, false);

				helpInitialized = true;
			}

		}

		public static void overrideHelp(int id)
		{
			overrideHelpNum = id;
		}

		public static void ShowHelp(int id)
		{
			if (helpProvider != null && helpInitialized)
			{
				if (overrideHelpNum > -1)
				{
					id = overrideHelpNum;
				}

				// For example, id 42 becomes helpRoot followed by "#cshid=42".
				helpProvider.HtmlHelpDisplayTopicWrap(helpRoot + "#cshid=" + id);
			}
		}

		/// <summary>
		/// The (sender, EventArgs) signature lets this be attached directly as an EventHandler.
		/// </summary>
		public static void CloseHelpSystem(object sender, EventArgs e)
		{
			if (helpProvider != null && helpInitialized)
			{
				helpProvider.HtmlHelpCloseWrap();
			}
		}
	}
}
