/*
 * Wraps one typed database column value together with its column name and a set of numbered flags,
 * two of which back the Key and Selected properties. Assigning Val marks non-key fields as
 * selected and skips storing a value equal to the current one, comparing through IEquatable<T> or,
 * for byte arrays, element by element. DbBlob specializes the field for byte arrays and renders
 * them as a 0x-prefixed hex literal.
 */
using System;
using System.Linq;
using System.Text;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.DataAccess
{
	public class DbField<T> : IDbField
	{
		/// <summary>
		/// Passing this value as the flag argument to a constructor clears every flag instead of
		/// setting one.
		/// </summary>
		private const int cnEmptyFlag = 0;
		private const int cnKeyFlag = 1;
		private const int cnSelectedFlag = 3;

		/// <summary>
		/// Holds the Key and Selected bits as well as any other flag numbers passed to the
		/// constructors, Test or Toggle.
		/// </summary>
		private BitFlags m_flags = new BitFlags();
		private T m_value;
		private string m_name = string.Empty;
		private bool m_bUnicode;
		private bool m_bString;

		#region Public Properties

		public string ColumnName
		{
			get { return m_name; }
		}

		/// <summary>
		/// Get/set the value of the database field.
		/// </summary>
		public T Val
		{
			get { return this.m_value; }
			set 
			{
				// Selected is set before the equality test, so even assigning an unchanged value
				// marks a non-key field as selected; key fields are never marked by assignment.
				if(!Key)
				{
					Selected = true;
				}
				// See if T implements the IEquatable<T> interface, to then
				// use the type-specific equality comparer
				System.IEquatable<T> equatable = this.m_value as System.IEquatable<T>;
				if (equatable != null)
				{
					if (equatable.Equals(value))
					{
						// The value assignment is pointless if it's the same
						return;
					}
				}
				else
				{
					// Fallback to compare arrays of bytes
					byte[] arrayValue = this.m_value as byte[];
					byte[] arrayNewValue = value as byte[];
					bool bArraysAreEqual = true;
					// Only two non-null arrays of equal length can be found equal: {1,2} followed
					// by {1,2} returns without assigning, while {1,2} followed by {1,3} or {1,2,3}
					// is stored.
					if (arrayValue != null && arrayNewValue != null && arrayValue.Length == arrayNewValue.Length)
					{
						for (int i = 0; i < arrayValue.Length; i++)
						{
							if (arrayValue[i] != arrayNewValue[i])
							{
								bArraysAreEqual = false;
								break;
							}
						}
						if (bArraysAreEqual)
						{
							// All positions have same value
							return;
						}
					}
				}

				// The new value is different: assign it
				m_value = value; 
			}
		}

		public bool Key
		{
			get { return m_flags.Test(cnKeyFlag); }
			set { m_flags.Toggle(cnKeyFlag, value); }
		}

		public bool Selected
		{
			get { return m_flags.Test(cnSelectedFlag); }
			set { m_flags.Toggle(cnSelectedFlag, value); }
		}

		public bool IsUnicode
		{
			get { return m_bUnicode; }
		}

		public bool IsString
		{
			get { return m_bString; }
		}

		public bool IsNull
		{
			// For a non-nullable value type such as int this is always false.
			get { return m_value == null; }
		}

		#endregion

		#region Constructors

		public DbField()
		{
			m_value = default(T);
			SetTypeFlags();
		}

		public DbField(T val)
		{
			this.m_value = val;
			SetTypeFlags();
		}

		public DbField(string colName)
			: this()
		{
			m_name = colName;
		}

		public DbField(int f)
			: this()
		{
			// Zero clears all flags; any other number turns that flag on, so passing cnKeyFlag
			// gives a key field.
			if (f == cnEmptyFlag)
			{
				m_flags.Clear();
			}
			else
			{
				m_flags.Toggle(f, true);
			}
		}

		public DbField(string colName, T val)
			: this(val)
		{
			m_name = colName;
		}

		public DbField(string colName, T val, int f)
			: this(colName, val)
		{
			if (f == cnEmptyFlag)
			{
				m_flags.Clear();
			}
			else
			{
				m_flags.Toggle(f, true);
			}
		}

		public DbField(string colName, int f)
			: this(colName)
		{
			if (f == cnEmptyFlag)
			{
				m_flags.Clear();
			}
			else
			{
				m_flags.Toggle(f, true);
			}
		}

		public DbField(T val, int f)
			: this(val)
		{
			if (f == cnEmptyFlag)
			{
				m_flags.Clear();
			}
			else
			{
				m_flags.Toggle(f, true);
			}
		}
		#endregion

		public override string ToString()
		{
			if (this.m_value == null)
			{
				return null;
			}
			else
			{
				return this.m_value.ToString();
			}
		}

		public bool Test(int f)
		{
			return m_flags.Test(f);
		}

		public void Toggle(int f, bool bOnOff)
		{
			m_flags.Toggle(f, bOnOff);
		}

		public void SetValue(object newValue)
		{
			// The object must be a T; an object of another type makes the cast throw before Val is
			// touched.
			this.Val = (T)newValue;
		}

		private void SetTypeFlags()
		{
			Type t = typeof(T);
			m_bUnicode = t == typeof(string);
			// Only string is Unicode, while DateTime and Guid also count as strings.
			m_bString = (t == typeof(string) || t == typeof(DateTime) || t == typeof(Guid));
		}
	}


	public class DbBlob : DbField<byte[]>
	{
		#region Constructors

		public DbBlob(string colName, byte[] val, int f)
			: base(colName, val, f)
		{
		}

		public DbBlob(string colName, byte[] val)
			: base(colName, val)
		{
		}

		public DbBlob(string colName, int f)
			: base(colName, f)
		{
		}

		public DbBlob(string colName)
			: base(colName)
		{
		}

		public DbBlob(byte[] val, int f)
			: base(val, f)
		{
		}

		public DbBlob(byte[] val)
			: base(val)
		{
		}

		public DbBlob(int f)
			: base(f)
		{
		}
		#endregion

		public override string ToString()
		{
			StringBuilder hexString = this.PrepareBlob(this.Val);
			return hexString.ToString();
		}

		protected StringBuilder PrepareBlob(byte[] data)
		{
			// convert this byte array blob to hex string that will be passed to the varbinary field.
			StringBuilder output;
			// Each byte becomes two lowercase hex digits after 0x, so {10, 255} gives 0x0aff; a
			// null or empty array gives 0x0.
			if (data != null && data.Length > 0)
			{
				output = new StringBuilder(data.Length + 2);
				output.Append("0x");
				for (int i = 0; i < data.Length; i++)
				{
					output.Append(string.Format("{0:x2}", data[i]));
				}
			}
			else
			{
				output = new StringBuilder("0x0");
			}
			return output;
		}
	}
}
