/*
 * Holds the databases found on one server together with the user's server-level rights, and
 * reduces them to one UserOptions value. Callers fill Characteristics and the two user flags, then
 * call DetermineUserOptions. Options keeps its last computed value until Clear resets the list,
 * the flags and Options together.
 */
using System;
using System.Collections.Generic;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// The databases of a server with the current user's rights on them.
	/// </summary>
	public class DatabaseFacets
	{
		private List<DbCharacteristic> m_characteristics = new List<DbCharacteristic>();

		public List<DbCharacteristic> Characteristics
		{
			get { return m_characteristics; }
		}

		public bool UserCanCreate { get; set; }
		public bool UserIsSysAdmin { get; set; }
		public UserOptions Options { get; set; }

		public int Count
		{
			get { return m_characteristics.Count; }
		}

		public int BtCompatibleCount
		{
			get { return m_characteristics.FindAll(c => c.BtVersion > 0).Count; }
		}

		public void Clear()
		{
			m_characteristics.Clear();
			UserCanCreate = false;
			UserIsSysAdmin = false;
			Options = UserOptions.None;
		}

		/// <summary>
		/// UseExisting needs a database with BtVersion above 0 that can be connected to. Upgrade
		/// needs such a database with FullControl. A bare CreateDatabase result is replaced
		/// outright rather than combined. For example, UserCanCreate with one database of BtVersion
		/// 0 gives CurrentUserCanCreateDatabase, while no databases at all gives
		/// RequiredToCreateDatabase.
		/// </summary>
		public void DetermineUserOptions()
		{
			UserOptions options = UserOptions.None;
			if (UserCanCreate)
				options |= UserOptions.CreateDatabase;
			foreach (DbCharacteristic c in m_characteristics)
			{
				if (c.BtVersion > 0 && c.CanConnect)
					options |= UserOptions.UseExisting;
				if (c.BtVersion > 0 && c.Rights == DbAccessRights.FullControl)
					options |= UserOptions.Upgrade;
			}
			if (options == UserOptions.CreateDatabase)
				options = m_characteristics.Count == 0 ? UserOptions.RequiredToCreateDatabase : UserOptions.CurrentUserCanCreateDatabase;
			else if (options == UserOptions.None)
				options = UserOptions.UnAuthorized;
			Options = options;
		}

		public DbCharacteristic FindDatabase(string name, bool bCaseSensitive)
		{
			StringComparison cmp = bCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			// Returns the first match or null; the comparison is ordinal, so culture never changes
			// how case is folded.
			return m_characteristics.Find(c => string.Equals(c.Name, name, cmp));
		}

		public bool CanUpgrade(string name, bool bCaseSensitive)
		{
			DbCharacteristic c = FindDatabase(name, bCaseSensitive);
			return c != null && c.Rights == DbAccessRights.FullControl;
		}
	}
}
