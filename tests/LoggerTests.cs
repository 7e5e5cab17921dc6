/*
 * Tests the process-wide logger in a fixed order: ByName sorts test cases by method name and
 * parallel runs are off, so A to D share one log file, one delegate and two status panels prepared
 * once in the static constructor. Log calls the delegate while a timer closes any window it opens
 * and returns their titles; AssertFlag tells the shown flag from one pixel's colour. Each test
 * starts from the flag state the one before it left.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;
using BelneLia.ATULogger;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ATULogger.Tests
{
	// Logger is one instance per process: its tests run in the order of their names.
	public class ByName : ITestCaseOrderer
	{
		public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase
		{
			return testCases.OrderBy(t => t.TestMethod.Method.Name);
		}
	}

	[TestCaseOrderer("ATULogger.Tests.ByName", "ATULogger.Tests")]
	public class LoggerTests
	{
		static readonly string sTmp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + "/";
		static readonly string sLog = sTmp + "AUEditorsLog.log";
		static readonly Color cGreen = Color.FromArgb(0, 160, 0), cYellow = Color.FromArgb(255, 215, 0), cRed = Color.FromArgb(220, 0, 0);
		static readonly StatusBarPanel sbpIcon = new StatusBarPanel();
		static readonly StatusBarPanel sbpMessage = new StatusBarPanel();
		static readonly MessagingDelegate mdLog;

		static LoggerTests()
		{
			Directory.CreateDirectory(sTmp);
			// A stale line for test A to prove the log is emptied when it starts.
			File.WriteAllText(sLog, "old session\n");
			// Set before the delegate is first fetched, since test A expects the log file in this
			// folder.
			Environment.SetEnvironmentVariable("TMP", sTmp);
			mdLog = Logger.GetLoggingFunction();
			Logger.SetUILogIconPanel(sbpIcon);
			Logger.SetUIMessagePanel(sbpMessage);
		}

		// Logs through the delegate and closes any box that opens meanwhile; returns the titles closed.
		static List<string> Log(string msg, ERR_SEVERITY sev)
		{
			List<string> lsClosed = new List<string>();
			// A Windows Forms timer ticks only while messages are pumped, so it fires only if the
			// delegate runs a modal box; a call that returns at once yields an empty list.
			Timer tmClose = new Timer { Interval = 200 };
			tmClose.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				{
					lsClosed.Add(f.Text);
					f.Close();
				}
			};
			tmClose.Start();
			mdLog("sender", msg, sev);
			tmClose.Stop();
			return lsClosed;
		}

		static void AssertFlag(Color c)
		{
			// Compares the exact ARGB of one pixel, so the expected colours must match the icons
			// exactly.
			Assert.Equal(c.ToArgb(), sbpIcon.Icon.ToBitmap().GetPixel(8, 8).ToArgb());
		}

		[Fact]
		public void A_StartingTheLogEmptiesItAndWritesTheHeader()
		{
			string[] lines = File.ReadAllLines(sLog);
			Assert.StartsWith("Aspen Utilities Planner " + ProductAttributes.sProductVersion + " ", lines[0]);
			Assert.Equal("This logfile is located at: " + sTmp + "\\AUEditorsLog.log", lines[1]);
			Assert.DoesNotContain("old session", lines);
		}

		[Fact]
		public void B_DisplayLogBringsBackTheGreenFlag()
		{
			Log("careful", ERR_SEVERITY.Warning);
			AssertFlag(cYellow);
			Logger.DisplayLog();
			AssertFlag(cGreen);
			Log("fine", ERR_SEVERITY.Info);
			AssertFlag(cGreen);
		}

		[Fact]
		public void C_StatusBarShowsTheLatestMessageAndTheWorstSeverity()
		{
			Log("first", ERR_SEVERITY.Info);
			AssertFlag(cGreen);
			Log("second", ERR_SEVERITY.Warning);
			AssertFlag(cYellow);
			Log("third", ERR_SEVERITY.Info);
			// Info after Warning keeps the yellow flag while the text follows the latest message.
			AssertFlag(cYellow);
			Assert.Equal("third", sbpMessage.Text);
			Log("fourth", ERR_SEVERITY.Severe);
			AssertFlag(cRed);
			Assert.Equal("fourth", sbpMessage.Text);
		}

		[Fact]
		public void D_EachSeverityIsWrittenAndSevereOpensTheErrorBox()
		{
			Assert.Empty(Log("note", ERR_SEVERITY.Info));
			Assert.Empty(Log("odd", ERR_SEVERITY.Warning));
			// a timer logs while the error box is shown
			Timer tmLog = new Timer { Interval = 100 };
			tmLog.Tick += (s, e) =>
			{
				tmLog.Stop();
				mdLog("timer", "meanwhile", ERR_SEVERITY.Info);
			};
			tmLog.Start();
			Assert.Equal(new[] { "Error" }, Log("broken", ERR_SEVERITY.Severe));
			// Reverse, take four, reverse again gives the last four lines in file order.
			string[] lines = File.ReadAllLines(sLog).Reverse().Take(4).Reverse().ToArray();
			Assert.EndsWith(" [ ]sender: note", lines[0]);
			Assert.EndsWith(" [W]sender: odd", lines[1]);
			Assert.EndsWith(" [E]sender: broken", lines[2]);
			Assert.EndsWith(" [ ]timer: meanwhile", lines[3]);
		}
	}
}
