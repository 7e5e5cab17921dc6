/*
 * Builds a window that hands two status bar panels to the logger and logs the text box's contents
 * at one of three severities from its buttons, with menu items for the log and help. The help
 * system starts at the end of the constructor and closes from the form's FormClosed event.
 */
using System;
using System.Windows.Forms;

namespace BelneLia.ATULogger.Example
{
	// Does a host program's part: a status bar for the logger, buttons that log, a menu for the log and help.
	public class ExampleForm : Form
	{
		// The help topic id of this example's window.
		private const int iHelpId = 1000;
		private MessagingDelegate mdLog;
		private TextBox tbMessage = new TextBox();

		public ExampleForm()
		{
			Text = "ATULogger example";
			StatusBar sbStatus = new StatusBar();
			StatusBarPanel sbpLogIcon = new StatusBarPanel();
			StatusBarPanel sbpMessage = new StatusBarPanel();
			// Spring gives the message panel all the width the icon panel leaves.
			sbpMessage.AutoSize = StatusBarPanelAutoSize.Spring;
			sbStatus.ShowPanels = true;
			sbStatus.Panels.AddRange(new StatusBarPanel[] { sbpLogIcon, sbpMessage });

			mdLog = Logger.GetLoggingFunction();
			Logger.SetUIMessagePanel(sbpMessage);
			Logger.SetUILogIconPanel(sbpLogIcon);

			tbMessage.Text = "A message";
			tbMessage.SetBounds(10, 10, 260, 20);
			Controls.Add(tbMessage);
			// Buttons start at x 10, 95 and 180, each 80 wide, so a 5-pixel gap sits between them,
			// below the text box.
			AddLogButton("Info", ERR_SEVERITY.Info, 10);
			AddLogButton("Warning", ERR_SEVERITY.Warning, 95);
			AddLogButton("Severe", ERR_SEVERITY.Severe, 180);
			Controls.Add(sbStatus);

			MenuItem miLog = new MenuItem("View last error log...", delegate { Logger.DisplayLog(); });
			MenuItem miHelp = new MenuItem("Help", delegate { HtmlHelp.ShowHelp(iHelpId); }, Shortcut.F1);
			Menu = new MainMenu(new MenuItem[] { new MenuItem("File", new MenuItem[] { miLog }), new MenuItem("Help", new MenuItem[] { miHelp }) });

			HtmlHelp.InitializeHelpSystem();
			FormClosed += new FormClosedEventHandler(HtmlHelp.CloseHelpSystem);
		}

		private void AddLogButton(string sText, ERR_SEVERITY sev, int iLeft)
		{
			Button btLog = new Button();
			btLog.Text = sText;
			btLog.SetBounds(iLeft, 40, 80, 25);
			// Captures sev per button and reads the text box at click time, not when the button is
			// made.
			btLog.Click += delegate { mdLog(this, tbMessage.Text, sev); };
			Controls.Add(btLog);
		}

		[STAThread]
		public static void Main()
		{
			Application.Run(new ExampleForm());
		}
	}
}
