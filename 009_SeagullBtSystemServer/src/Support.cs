/*
 * Builds an error PmtMessage for the data service, stamped with the service name, the MsgNum as
 * its integer id, the local machine name, "Error" severity and an OK response.
 */
using System;
using System.Runtime.InteropServices;	//Marshal
using System.Threading;					//interlocked
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;			//B64, Utils
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Summary description for Support.
	/// </summary>
	internal partial class Support
	{
		public static PmtMessage CreateError(string message, MsgNum number)
		{
			PmtMessage e = new PmtMessage();
			e.Application = BtStrings.IDS_DATASERVICE_NAME;
			// The enum is cast to its underlying integer, so callers pass a MsgNum while the
			// message carries a plain number.
			e.Id = (int)number;
			e.Server = Utils.LocalMachineName;
			e.Severity = "Error";
			e.Text = message;
			e.Type = DataServiceTrace.CategoryBtSystemService;
			e.MessageResponse = BtStrings.IDS_OK;
			return e;
		}
	}
}
