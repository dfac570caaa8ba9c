using System.Collections.Generic;

namespace Seagull.BtSystem.Interfaces
{
	/// <summary>
	/// Writes the provider's SQL for the entity statements; values go in as parameters.
	/// </summary>
	public interface ISqlAssistant
	{
		string ParameterName(string column);
		string Select(string table, IList<string> columns, IList<string> where, bool bUseLock);
		string Insert(string table, IList<string> columns);
		string Update(string table, IList<string> columns, IList<string> where);
		string Delete(string table, IList<string> where);
	}
}
