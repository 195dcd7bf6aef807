using System;
using System.Web;
using System.Diagnostics;

namespace Water.Log
{
	public sealed class EventLogFacade
	{
		/// <summary>
		/// Writes the event log.
		/// </summary>
		/// <param name="source">event source</param>
		/// <param name="logName">log name</param>
		/// <param name="error">exception</param>
		/// <param name="pageName">Name of the page.</param>
		public static void WriteEventLog(string source, string logName, Exception error, string pageName)
		{
			if (!string.IsNullOrEmpty(source))
			{
				// Creating a source needs administrative rights, so this throws when the process
				// cannot register it.
				if (!EventLog.SourceExists(source))
				{
					EventLog.CreateEventSource(source, logName);
				}

				using (EventLog log = new EventLog())
				{
					log.Source = source;
					// A null error throws here, after the source has already been created.
					log.WriteEntry("类/页面:" + pageName + " 导致错误的应用程序或对象:" + error.Source + " 异常信息:" + error.Message);
				}
			}
		}

		/// <summary>
		/// Writes the event log.
		/// </summary>
		/// <param name="error">The error.</param>
		/// <param name="pageName">Name of the page.</param>
		public static void WriteEventLog(Exception error, string pageName)
		{
			string eventSource = Util.Configuration.GetAppSetting("EventLogSource");
			// Falls back to the application path without slashes, so a root application yields an
			// empty name and nothing is logged.
			string appName = HttpContext.Current.Request.ApplicationPath.Replace("/", "");
			if (!string.IsNullOrEmpty(eventSource))
				WriteEventLog(eventSource, "Application", error, pageName);
			else
				WriteEventLog(appName, "Application", error, pageName);
		}

		[Obsolete]
		public static void WriteWaterEventLog(Exception error, string pageName)
		{
			WriteEventLog("Water", "Application", error, pageName);
		}
		/// <summary>
		/// No need to input parameter
		/// </summary>
		public static void WritePageEventLog()
		{
			// Uses the current request's path and its last unhandled error, so this only works
			// within a request after an error.
			string pageName = HttpContext.Current.Request.CurrentExecutionFilePath;
			Exception error = HttpContext.Current.Error;
			WriteEventLog(error, pageName);
		}
		[Obsolete]
		/// <summary>
		/// No need to input parameter
		/// </summary>
		public static void WriteWaterPageEventLog()
		{
			string pageName = HttpContext.Current.Request.CurrentExecutionFilePath;
			Exception error = HttpContext.Current.Error;
			WriteEventLog(error, pageName);

		}
	}
}
