using System;
using Microsoft.Win32;
using System.Security.Permissions;

namespace Utility.ModifyRegistry
{
/// <summary>
/// Summary description for ModifyRegistry.
/// </summary>
	public class ModifyRegistry
	{
		private bool showError = false;
		private string subKey = "SOFTWARE\\WEBPRINT";
		private RegistryKey baseRegistryKey = Registry.LocalMachine;

		/// <summary>
		/// A property to show or hide error messages 
		/// (default = false)
		/// </summary>
		public bool ShowError
		{
			get { return showError; }
			set { showError = value; }
		}

		public ModifyRegistry()
		{
			try
			{
				// Missing reflection or registry permission surfaces as an SException carrying the
				// security tip.
				ReflectionPermission rp = new ReflectionPermission
					(PermissionState.Unrestricted);
				rp.Demand();

				RegistryPermission rk = new RegistryPermission
					(PermissionState.Unrestricted);
				rk.Demand();
			}
			catch (System.Security.SecurityException)
			{
				LibCommon.SException se = new LibCommon.SException
				(LibCommon.Constants.UtilityName +
					" cannot verify the BarTender license.\n\n" +
					LibCommon.Constants.SecurityTip);
				throw se;
			}
			catch (Exception ex)
			{
				LibCommon.SException se = new
					LibCommon.SException
					("Unknown error while trying to verify " +
					"BarTender license.\n\n" + "Exception message: " +
					ex.Message);
				throw se;
			}
		}

/// <summary>
		/// A property to set the SubKey value
		/// (default = "SOFTWARE\\WEBPRINT")
		/// </summary>
		public string SubKey
		{
			get { return subKey; }
			set { subKey = value; }
		}

		/// <summary>
		/// A property to set the BaseRegistryKey value.
		/// (default = Registry.LocalMachine)
		/// </summary>

		public RegistryKey BaseRegistryKey
		{
			get { return baseRegistryKey; }
			set { baseRegistryKey = value; }
		}
		
		/// <summary>
		/// To read a registry key.
		/// input:
		///    KeyName (string)
		/// output:
		///    value (string)
		/// </summary>

		public string Read(string KeyName)
		{
			// Opening the registry key
			RegistryKey rk = baseRegistryKey ;
			// Open a subKey as read-only
			RegistryKey sk1 = rk.OpenSubKey(subKey);
			// If the RegistrySubKey doesn't exist -> (null)
			if ( sk1 == null )
				{
					return null;
				}
			else
			{
				try
				{
					// If the RegistryKey exists I get its value
					// or null is returned.
					return 
						(string)sk1.GetValue(KeyName.ToUpper());
				}
				catch (Exception)
				{
					return null;
				}
			}
		}
		/// <summary>
		/// To read a registry key of binary type.
		/// input:
		///    KeyName (string)
		/// output:
		///    value (byte[])
		/// </summary>
		public byte[] ReadBinary(string KeyName)
		{
			// Opening the registry key
			RegistryKey rk = baseRegistryKey ;
			// Open a subKey as read-only
			RegistryKey sk1 = rk.OpenSubKey(subKey);
			// If the RegistrySubKey doesn't exist -> (null)
			if ( sk1 == null )
			{
				return null;
			}
			else
			{
				try
				{
					// If the RegistryKey exists I get its value
					// or null is returned.
					return 
						(byte[])sk1.GetValue(KeyName.ToUpper());
				}
				catch (Exception)
				{
					return null;
				}
			}
		}
		/// <summary>
		/// To write into a registry key.
		/// input:
		///    KeyName (string)
		///    Value (object)
		/// output:
		///    true|false (bool)
		/// </summary>
		public bool Write(string KeyName, 
			object Value)
		{
			try
			{
				// Setting
				RegistryKey rk = baseRegistryKey;
				// I have to use CreateSubKey 
				// (create or open it if already exits), 
				// 'cause OpenSubKey open a subKey as read-only
				RegistryKey sk1 = rk.CreateSubKey(subKey);
				// Save the value
				sk1.SetValue(KeyName.ToUpper(), Value);

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// To delete a registry key.
		/// input:
		///    KeyName (string)
		/// output:
		///    true|false (bool)
		/// </summary>
		public bool DeleteKey(string KeyName)
		{
			try
			{
				// Setting
				RegistryKey rk = baseRegistryKey;
				// CreateSubKey opens the key writable and creates it if it is absent. DeleteValue
				// throws for a missing value, which returns false.
				RegistryKey sk1 = rk.CreateSubKey(subKey);
				// If the RegistrySubKey doesn't exists -> (true)
				if (sk1 == null)
					return true;
				else
					sk1.DeleteValue(KeyName);

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	
		/// <summary>
		/// To delete a sub key and any child.
		/// input: void
		/// output:
		///    true|false (bool)
		/// </summary>
		public bool DeleteSubKeyTree()
		{
			try
			{
				// Setting
				RegistryKey rk = baseRegistryKey; 
				RegistryKey sk1 = rk.OpenSubKey(subKey);
				// If the RegistryKey exists, I delete it
				if (sk1 != null)
					rk.DeleteSubKeyTree(subKey);

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Retrieve the count of subkeys at the current key.
		/// input: void
		/// output:
		///    number of subkeys
		/// </summary>
		public int SubKeyCount()
		{
			try
			{
				// Setting
				RegistryKey rk = baseRegistryKey ; 
				RegistryKey sk1 = rk.OpenSubKey(subKey);
				// If the RegistryKey exists...
				if (sk1 != null)
					return sk1.SubKeyCount;
				else
					return 0;
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// Retrieve the count of values in the key.
		/// input: void
		/// output:
		///    number of keys
		/// </summary>
		public int ValueCount()
		{
			try
			{
				// Setting
				RegistryKey rk = baseRegistryKey;
				RegistryKey sk1 = rk.OpenSubKey(subKey);
				// If the RegistryKey exists...
				if (sk1 != null)
					return sk1.ValueCount;
				else
					return 0;
			}
			catch (Exception)
			{
				return 0;
			}
		}
	}

}
