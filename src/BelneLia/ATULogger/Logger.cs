using System;

using System.IO;

using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

namespace BelneLia.ATULogger
{
	//universal severity levels for pulling software error messages out
	public enum ERR_SEVERITY { Ok, Info, Warning, Severe, Critical };
	/// <summary>
	/// The signature every caller logs through; sender is written with ToString before the message.
	/// </summary>
	public delegate void MessagingDelegate(Object sender, string msg, ERR_SEVERITY sev);
	
	public class Logger
	{
        //Singleton, typeless logger - of problable use (at least) or all ATU products
        //Not guaranteed to be one instance of singletonLogger per host, use putMessages/displayLog instead
        private static Logger lgrSingletonLogger = null;
        protected string sLogFileLocation;
        private ERR_SEVERITY dmesMaximumSeverity;
        private StatusBarPanel sbpUILogIconPanel;
        private StatusBarPanel sbpUIMessagePanel;
        private Icon iRedFlag;
        private Icon iGreenFlag;
        private Icon iYellowFlag;

        private Logger()
		{

            string tmpPathBase = Environment.GetEnvironmentVariable("TMP");

            // With TMP set to C:\Temp the log is C:\Temp\AUEditorsLog.log; every Logger in the
            // process shares this file.
            sLogFileLocation = tmpPathBase + "\\AUEditorsLog.log";

            dmesMaximumSeverity = ERR_SEVERITY.Ok;
            sbpUIMessagePanel = null;
            sbpUILogIconPanel = null;
            iRedFlag = Resources.RedFlag;
            iGreenFlag = Resources.GreenFlag;
            iYellowFlag = Resources.YellowFlag;
		}

		public static MessagingDelegate GetLoggingFunction()
		{
			//Singletion, typeless logger - of probable use (at least) or all ATU products
			//Not guaranteed to be one instance of singletonLogger per host, use putMessages/displayLog instead
			if (lgrSingletonLogger == null)
			{
				// first time through, initialize all...
				lgrSingletonLogger = new Logger();

				//blank out the error logfile at start of mainform, so no worries about growing infinitely
				StreamWriter swLogFile = new StreamWriter(lgrSingletonLogger.sLogFileLocation, false);
			    // The log is truncated here, once per process, so it only holds the current
			    // session.
			    swLogFile.WriteLine((ProductAttributes.bProductIsAUP?"Aspen Utilities Planner ":"Aspen Energy Cost Manager ") + ProductAttributes.sProductVersion + " " + System.DateTime.Now);
				swLogFile.WriteLine("This logfile is located at: " + lgrSingletonLogger.sLogFileLocation);
				swLogFile.WriteLine("");
				swLogFile.Close();

			}

			// Every caller gets a new delegate bound to the same instance, so all share one file
			// and one severity flag.
			return new MessagingDelegate(lgrSingletonLogger.LoggingMessagesImplementation);
		}

		/// <summary>
		/// Does nothing until GetLoggingFunction has created the logger, so call it afterwards.
		/// </summary>
		public static void SetUIMessagePanel(StatusBarPanel sbp)
		{
            if (lgrSingletonLogger != null)
            {
                lgrSingletonLogger.sbpUIMessagePanel = sbp;
            }

		}
		public static void SetUILogIconPanel(StatusBarPanel sbp)
		{
            if (lgrSingletonLogger != null)
            {
			    lgrSingletonLogger.sbpUILogIconPanel = sbp;
            }
		}

		//This logging does DOUBLE DUTY now: File Logging + Updating Status Bar.
		private void LoggingMessagesImplementation(Object sender, string msg, ERR_SEVERITY sev)
		{
			// The status bar shows the latest message of any severity, not only errors.
			if (sbpUIMessagePanel != null)
			{
				sbpUIMessagePanel.Text = msg;
			}

			//write log entries into logfile
			string LogMsg = "";

			//set the maximum severity of logged messages, for reflection in the UI (only clear this on "View last error log...")
			if (sev > dmesMaximumSeverity)
			{
				dmesMaximumSeverity = sev;
			}
			switch (dmesMaximumSeverity)
			{
				case ERR_SEVERITY.Ok:
				case ERR_SEVERITY.Info:
					if (sbpUILogIconPanel != null)
					{
						sbpUILogIconPanel.Icon = iGreenFlag;
					}
					break;
				case ERR_SEVERITY.Warning:
					if (sbpUILogIconPanel != null)
					{
						sbpUILogIconPanel.Icon = iYellowFlag;
					}
					break;
				case ERR_SEVERITY.Severe:
				case ERR_SEVERITY.Critical:
					if (sbpUILogIconPanel != null)
					{
						sbpUILogIconPanel.Icon = iRedFlag;
					}
					break;
			}

			//open log file for each entry, to flush AND allow access to the logfile while program is still running 
			StreamWriter swLogFile = new StreamWriter(sLogFileLocation, true);
			try
			{
				switch (sev)
				{
					case ERR_SEVERITY.Ok:
					case ERR_SEVERITY.Info:
						LogMsg = System.DateTime.Now.ToString() + " [ ]";
						swLogFile.WriteLine(LogMsg + sender.ToString() + ": " + msg);
						break;
					case ERR_SEVERITY.Warning:
						LogMsg = System.DateTime.Now.ToString() + " [W]";
						swLogFile.WriteLine(LogMsg + sender.ToString() + ": " + msg);
						break;
					// Severe and Critical messages both write an [E] entry and show a modal error box,
					// which blocks the calling thread until it is dismissed.
					case ERR_SEVERITY.Severe:
					case ERR_SEVERITY.Critical:
						LogMsg = System.DateTime.Now.ToString() + " [E]";
						swLogFile.WriteLine(LogMsg + sender.ToString() + ": " + msg);
						//close the logfile before the dialog, so that messages logged while it is shown can open it
						swLogFile.Close();
						//pop up a dialog, so the user gets immediate feedback
						MessageBox.Show(msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
				}
			}
			finally
			{
				//open & close logfile with every entry, to assure flushing and access while software is still running
				swLogFile.Close();
			}
		}

		/// <summary>
		/// Opens the log in Notepad and, when an icon panel is set, resets the flag to green and
		/// the maximum severity to Ok.
		/// </summary>
		public static void DisplayLog()
		{
            if (lgrSingletonLogger != null)
            {
                // Display most recent log file, if possible

                //first start the notepad process	
                Process proc = new Process();

                proc.StartInfo.FileName = "notepad.exe";
                proc.StartInfo.Arguments = lgrSingletonLogger.sLogFileLocation; //the name of the file

                proc.Start();

                //reset GUI and log selections
                if (lgrSingletonLogger.sbpUILogIconPanel != null)
                {
                    lgrSingletonLogger.sbpUILogIconPanel.Icon = lgrSingletonLogger.iGreenFlag;
                    lgrSingletonLogger.dmesMaximumSeverity = ERR_SEVERITY.Ok;
                }
            }
		}
	}
}
