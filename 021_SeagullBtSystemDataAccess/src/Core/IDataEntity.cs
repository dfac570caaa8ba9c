using Seagull.BtSystem.Interfaces;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// A row of one table, bound to a connection and an SQL assistant.
	/// </summary>
	public interface IDataEntity
	{
		string TableName { get; }
		IDbField[] Fields { get; }
		ISqlAssistant SqlAssistant { get; set; }
		EntityConnection Connection { get; set; }
		void ToggleAllSelected(bool bOnOff);
		int Find(bool bTransactional, bool bUseLock, ETableLockType lockType);
		void SaveEntity();
		void SaveEntityUnique(int keyFlag, out bool bExisted);
	}
}
