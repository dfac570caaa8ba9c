/*
 * The public overloads all funnel into Write. They differ only in severity, whether the category
 * defaults to CategoryBtSystemService, how exception text is appended, and whether the entry may
 * reach the database.
 */
using System;
using System.Diagnostics;
using System.Text;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Diagnostics
{
	/// <summary>
	/// Trace output of the data service. Errors and information go through System.Diagnostics.Trace,
	/// where the DbTraceListener also writes them to the message log; verbose output and the NoDb
	/// variants stay off the database.
	/// </summary>
	public static class DataServiceTrace
	{
		public const string CategoryBtSystemService = "System Database Service";

		public static void TraceError(MsgNum number, string category, string message, Exception ex)
		{
			// The exception text is appended directly with no separator, whereas the overload
			// without a category inserts ": ".
			Write(TraceEventType.Error, number, category, message + ExceptionCompositeMessage(ex), true);
		}

		public static void TraceError(MsgNum number, string category, string message)
		{
			Write(TraceEventType.Error, number, category, message, true);
		}

		public static void TraceError(MsgNum number, string message, Exception ex)
		{
			Write(TraceEventType.Error, number, CategoryBtSystemService, message + ": " + ExceptionCompositeMessage(ex), true);
		}

		public static void TraceErrorNoDb(MsgNum number, string category, string message)
		{
			Write(TraceEventType.Error, number, category, message, false);
		}

		public static void TraceErrorNoDb(MsgNum number, string message)
		{
			Write(TraceEventType.Error, number, CategoryBtSystemService, message, false);
		}

		public static void TraceErrorNoDb(MsgNum number, string message, Exception ex)
		{
			Write(TraceEventType.Error, number, CategoryBtSystemService, message + ": " + ExceptionCompositeMessage(ex), false);
		}

		public static void TraceInformation(MsgNum number, string category, string message)
		{
			Write(TraceEventType.Information, number, category, message, true);
		}

		public static void TraceVerbose(MsgNum number, string category, string message)
		{
			Write(TraceEventType.Verbose, number, category, message, false);
		}

		/// <summary>
		/// The messages of the exception and its inner exceptions, joined.
		/// </summary>
		public static string ExceptionCompositeMessage(Exception ex)
		{
			StringBuilder sb = new StringBuilder();
			// Walks from the outer exception inward, separating messages with spaces. For example,
			// outer "A" with inner "B" gives "A B", and a null exception gives an empty string.
			for (Exception e = ex; e != null; e = e.InnerException)
			{
				if (sb.Length > 0)
					sb.Append(" ");
				sb.Append(e.Message);
			}
			return sb.ToString();
		}

		private static void Write(TraceEventType type, MsgNum number, string category, string message, bool bToDb)
		{
			// For example, an Error with number 5, category X and message M becomes "Error 5 X:
			// M".
			string text = string.Format("{0} {1} {2}: {3}", type, (int)number, category, message);
			if (bToDb && type != TraceEventType.Verbose)
			{
				// Pending is thread-static and is set just before the Trace call, so the
				// listener's WriteLine on this thread can pick up the structured entry. The
				// finally clears it even if tracing throws, so a later unrelated line is not
				// logged with it.
				DbTraceListener.Pending = new DbTraceListener.Entry(type, (int)number, category, message);
				try
				{
					if (type == TraceEventType.Error)
						Trace.TraceError(text);
					else
						Trace.TraceInformation(text);
				}
				finally
				{
					DbTraceListener.Pending = null;
				}
			}
			else
			{
				// Verbose and NoDb entries go only to standard error and never pass through the
				// Trace listeners.
				Console.Error.WriteLine(text);
			}
		}
	}
}
