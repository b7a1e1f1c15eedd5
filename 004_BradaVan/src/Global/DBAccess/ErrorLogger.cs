using System;
using System.Diagnostics;
using System.Data.SqlClient;

//	***************************EVENT VIEWER USAGE*********************************
//	TO VIEW THE EVENTS ON ANY MACHINE, SELECT THE FOLLOWING ON THE START BAR :
//	START->PROGRAMS->ADMINISTRATIVE TOOLS->EVENT VIEWER
//	******************************************************************************

namespace BradaVan.Global.DBAccess
{
	public class ErrorLogger
	{

		/// <summary>
		///  Saves the Message to the application Event Log of the machine, along with the current DateTime
		/// </summary>
		/// <param name="message">String to be stored in the Event Log</param>
		public static void LogEvent(string message)
		{

			// Entries are written only when the "MAPS" source is already registered; otherwise the
			// message is dropped without any error.
			EventLog logger = new EventLog("Application");

			if (EventLog.SourceExists("MAPS"))
			{
				logger.Source = "MAPS";
				logger.WriteEntry(message);
			}

		}

		/// <summary>
		/// Errors of class below 20 go to LogError, and higher classes go to the event log. The
		/// loop throws on its first pass, so only Errors[0] is ever logged.
		/// </summary>
		public static void LogSqlException(SqlException ex, string userLogin)
		{
			for(int i=0; i< ex.Errors.Count; i++)
			{
				//log it
				if (ex.Errors[i].Class < 20 )
					LogError((int)ErrorType.SqlException,
						ex.Errors[i].Number,
						ex.Errors[i].Procedure,
						ex.Errors[i].LineNumber,
						ex.Errors[i].Message, 
						ex.StackTrace,
						userLogin);
				else
					LogEvent(ex.Errors[i].ToString()+System.Environment.NewLine+"UserLogin: "+(userLogin==null?"":userLogin));
				
				//make it more readable so we don't have to search through the stacktrace
				throw(new Exception("DATABASE EXCEPTION: " + ex.Message, ex));
			}
		}

		/// <summary>
		/// Source is passed as the source field and 0 as both number and line, because an
		/// application exception has neither.
		/// </summary>
		public static void LogException(Exception ex, string userLogin)
		{
			LogError((int)ErrorType.AppError,0, ex.Source, 0,ex.Message,ex.StackTrace, userLogin);
		}


		/// <summary>
		/// These numeric values are what LogError receives as ErrorTypeID.
		/// </summary>
		private enum ErrorType
		{
			AppError = 1,
			SqlException = 2,
			UserError = 3
		};

		/// <summary>
		/// The body is empty, so SQL errors below class 20 and application exceptions passed here
		/// are not recorded anywhere.
		/// </summary>
		public static void LogError(int ErrorTypeID, int ErrorNumber, string Source, int LineNumber, string Message, string StackTrace, string userLogin)
		{
		}


	}
}
