/*
 * Holds shared strings for the utility name, a permission hint and a placeholder trigger file
 * name, plus an exception type that ModifyRegistry throws with messages built from them.
 */
using System;

namespace LibCommon
{
	public class Constants
	{
		public Constants () {}
		public static readonly string UtilityName = "XML2TXT";
		public static readonly string SecurityTip = "Please review your account permissions. If you " +
			"are running from a network location, please review your .NET configuration.";
		public static readonly string TriggerFileName = "<Trigger File Name>";
	}

	internal class SException : Exception
	{
		public SException(string message) : base(message) {}
		public SException() {}
	}
}
