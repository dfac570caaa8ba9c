/*
 * Decides whether a Windows user may read a directory by scanning its explicit and inherited
 * access rules for entries that match the user's SID or a group the principal belongs to. The
 * one-argument overload supplies the current identity and principal.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace PrintStation.Library.Helpers
{
	public	class	DirectoryHelper
	{
		#region	Public Methods

		public	static	bool HasReadAccess( string directory )
		{
			WindowsIdentity wi = WindowsIdentity.GetCurrent();
			DirectoryInfo dir = new DirectoryInfo( directory );
			// Uses the thread principal if it is a WindowsPrincipal, else one built from the
			// current identity.
			WindowsPrincipal wp = ( Thread.CurrentPrincipal as WindowsPrincipal ) ?? new WindowsPrincipal( wi );

			return HasReadAccess( wi, wp, dir );
		}

		public	static	bool HasReadAccess( WindowsIdentity user, WindowsPrincipal principal, DirectoryInfo directory )
		{
			// Rules are keyed by SecurityIdentifier, which keeps the cast in the role check valid.
			AuthorizationRuleCollection acl = directory.GetAccessControl().GetAccessRules( true, true, typeof( SecurityIdentifier ) );
			bool	allow = false;
			bool	deny = false;

			for ( int i = 0; i < acl.Count; i++ )
			{
				FileSystemAccessRule rule = (FileSystemAccessRule)acl[ i ];

				if ( ( user.User.Equals( rule.IdentityReference ) ) || ( principal.IsInRole( (SecurityIdentifier)rule.IdentityReference ) ) )
				{
					if ( ( rule.AccessControlType ).Equals( AccessControlType.Deny ) )
					{
						// Only rules that cover every Read bit count, so a rule granting just part
						// of Read sets neither flag.
						if ( ( rule.FileSystemRights & FileSystemRights.Read ) == FileSystemRights.Read )
							deny = true;
					}
					else
						if ( rule.AccessControlType.Equals( AccessControlType.Allow ) )
						{
							if ( ( rule.FileSystemRights & FileSystemRights.Read ) == FileSystemRights.Read )
								allow = true;
						}
				}
			}

			// A matching deny outweighs any allow, and with no matching rule the result is false.
			if ( ( allow ) && ( !deny ) )
				return true;

			return false;
		}

		#endregion
	}
}
