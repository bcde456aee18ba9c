using System;
using System.Diagnostics;
namespace CommonUtils
{
	public class UnhandledException
	{
		// Log the exception to the event log
		public static void HandleUnhandledException(UnhandledExceptionEventArgs e)
		{
			try
			{
				// Create an EventLog instance and assign its source.
				EventLog myLog = new EventLog();
				myLog.Source = "ThreadException";

				// If a non-Exception object was thrown, this cast fails and falls to the catch.
				Exception ex = (Exception)e.ExceptionObject;

				String errorMsg = "An application error occurred. Please contact the adminstrator with the following information:\n\n";

				// Since the app is shutting down, write the error to the event log.
				if (!EventLog.SourceExists("ThreadException"))
				{
					// Creating a source needs administrator rights; a failure here also lands in
					// the catch.
					EventLog.CreateEventSource("ThreadException", "Application");
				}
				myLog.WriteEntry(errorMsg + ex.Message + "\n\nStack Trace:\n" + ex.StackTrace);
			}
			catch (Exception exc)
			{
				try
				{
					System.Windows.Forms.MessageBox.Show("Fatal Non-UI Error. Could not write the error to the event log. Reason: " + exc.Message, "Fatal Non-UI Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
				finally
				{
					// Runs even if the message box throws.
					System.Windows.Forms.Application.Exit();
				}
			}
		}

		public static void SetUnhandledException()
		{
			// Call this before the first window is created or it throws. UI-thread exceptions then
			// go to Application.ThreadException, so the handler below sees only non-UI threads.
			System.Windows.Forms.Application.SetUnhandledExceptionMode(System.Windows.Forms.UnhandledExceptionMode.CatchException);

			// Hook the UnhandledException to an event handler
			AppDomain.CurrentDomain.UnhandledException += 
				new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
		}

		public static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			HandleUnhandledException(e);
		}
	}
}
