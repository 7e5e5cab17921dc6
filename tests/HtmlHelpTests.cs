/*
 * Checks the help wrapper against values stored under the product's local-machine registry key,
 * reading its effects from what the help invoker prints to the console. With root and extractor
 * set, topics appear as root#cshid=id, an override id replaces the requested one until -1 clears
 * it, and closing is reported; with no extractor value, nothing is printed.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;
using BelneLia.ATULogger;

namespace ATULogger.Tests
{
	public class HtmlHelpTests
	{
		static HtmlHelpTests()
		{
			// A registry folder of the test's own, set before the first registry access.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
		}

		/// <summary>
		/// CreateSubKey opens the key if it already exists, so both tests write to the same key.
		/// </summary>
		static RegistryKey HelpKey()
		{
			return Registry.LocalMachine.CreateSubKey(ProductAttributes.sRegistrySettingLocation + ProductAttributes.sProductVersion);
		}

		// Runs a, returning what the HTML Help invoker printed.
		static string Printed(Action a)
		{
			// Restored in finally so a throwing action still leaves console output going where it
			// went before.
			TextWriter twOut = Console.Out;
			StringWriter swPrinted = new StringWriter();
			Console.SetOut(swPrinted);
			try
			{
				a();
			}
			finally
			{
				Console.SetOut(twOut);
			}
			return swPrinted.ToString();
		}

		[Fact]
		public void ShowsTopicsByIdWithOverrideAndCloses()
		{
			RegistryKey rk = HelpKey();
			rk.SetValue("HtmlHelpRoot", "editors.chm");
			rk.SetValue("HtmlHelpExtractor", "extractor.exe");
			Assert.Contains("root editors.chm, extractor extractor.exe", Printed(HtmlHelp.InitializeHelpSystem));
			Assert.Equal("HTML Help topic shown: editors.chm#cshid=42", Printed(() => HtmlHelp.ShowHelp(42)).Trim());
			HtmlHelp.overrideHelp(7);
			Assert.Equal("HTML Help topic shown: editors.chm#cshid=7", Printed(() => HtmlHelp.ShowHelp(42)).Trim());
			HtmlHelp.overrideHelp(-1);
			Assert.Equal("HTML Help topic shown: editors.chm#cshid=42", Printed(() => HtmlHelp.ShowHelp(42)).Trim());
			Assert.Equal("HTML Help closed", Printed(() => HtmlHelp.CloseHelpSystem(null, EventArgs.Empty)).Trim());
		}

		[Fact]
		public void WithoutTheExtractorHelpStaysOff()
		{
			RegistryKey rk = HelpKey();
			rk.SetValue("HtmlHelpRoot", "editors.chm");
			// False keeps the delete from throwing when the value was never written.
			rk.DeleteValue("HtmlHelpExtractor", false);
			Assert.DoesNotContain("HTML Help initialized", Printed(HtmlHelp.InitializeHelpSystem));
			Assert.Equal("", Printed(() => HtmlHelp.ShowHelp(42)));
		}
	}
}
