/*
 * Maps the running machine and the Windows user to stored client and user rows, and creates a row
 * when none matches. RepositorySupport exposes only the ids, while RepositoryUser carries the user
 * entity and, for the current user, an administrator flag.
 */
using System.Security.Principal;

using Seagull.Librarian.Core.DataAccess;

namespace Seagull.Librarian.Core
{
	internal class RepositorySupport
	{
		public static int GetClientID(VaultConnection cn)
		{
			return GetClientID(cn, System.Net.Dns.GetHostName());
		}

		/// <summary>
		/// A Find result of int.MinValue is taken to mean no row has this Name, so the entity is
		/// saved. ClientID is then read from the same entity, whether it was found or newly saved.
		/// </summary>
		public static int GetClientID(VaultConnection cn, string name)
		{
			ClientEntity entity = ClientEntity.Create(cn);

			entity.Name = name;

			if (entity.Find("Name") == int.MinValue)
			{
				if (entity.Save() == int.MinValue)
				{
					throw new VaultException(Properties.Resources.ErrorClientNotSaved);
				}
			}

			return entity.ClientID;
		}

		public static int GetUserID(VaultConnection cn)
		{
			RepositoryUser user = RepositoryUser.GetCurrentUser(cn);

			return user.Entity.UserID;
		}

		public static int GetUserID(VaultConnection cn, string domainUserName, string userName,
			string userPrincipalName, string displayName)
		{
			RepositoryUser user = RepositoryUser.GetUser(cn, domainUserName, userName, userPrincipalName, displayName);

			return user.Entity.UserID;
		}
	}

	internal class RepositoryUser
	{
		private VaultConnection _cn;
		private UserEntity _entity;
		private bool _isAdmin;

		public UserEntity Entity
		{
			get { return _entity; }
		}

		public bool IsAdministrator
		{
			get { return _isAdmin; }
		}

		private RepositoryUser(VaultConnection cn)
		{
			_cn = cn;
			_entity = UserEntity.Create(cn);
		}

		/// <summary>
		/// The domain user name comes from the Windows identity, and the other three names come
		/// from Utility, which returns empty strings on failure. Only this path sets the
		/// administrator flag, so users obtained through GetUser alone report false.
		/// </summary>
		public static RepositoryUser GetCurrentUser(VaultConnection cn)
		{
			WindowsIdentity identity = WindowsIdentity.GetCurrent();
			WindowsPrincipal principal = new WindowsPrincipal(identity);

			RepositoryUser user = GetUser(cn, identity.Name, Utility.GetUserName(),
				Utility.GetUserPrincipalName(), Utility.GetDisplayName());

			user._isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);

			return user;
		}

		public static RepositoryUser GetUser(VaultConnection cn, string domainUserName, string userName,
			string userPrincipalName, string displayName)
		{
			RepositoryUser user = new RepositoryUser(cn);

			user.Entity.DomainUserName = domainUserName;
			user.Entity.UserName = userName;
			user.Entity.UserPrincipalName = userPrincipalName;
			user.Entity.DisplayName = displayName;

			// The lookup uses all four names together. When no row matches them, the populated
			// entity is saved as a new user, and a failed save throws with the domain user name in
			// the message.
			if (user.Entity.Find("DomainUserName", "UserName", "UserPrincipalName", "DisplayName") == int.MinValue)
			{
				if (user.Entity.Save() == int.MinValue)
				{
					throw new VaultException(string.Format(Properties.Resources.ErrorUserNotSaved, domainUserName));
				}
			}

			return user;
		}
	}
}
