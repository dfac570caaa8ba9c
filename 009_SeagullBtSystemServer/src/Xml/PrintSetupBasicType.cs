using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	[Serializable]
	public class PrintSetupBasicType
	{
	}
}
