using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using BtSystem.Wizard.LogDb.Properties;

namespace Seagull.BtSystem.Wizard.LogDb.Common
{
	/// <summary>
	/// Splits a database script into blocks: a line "GO" ends a block. Comment lines starting
	/// with "--@" are directives for the block that follows: "--@ message ID" names the
	/// block's progress message (a resource string, formatted with the database name), and
	/// "--@ enable A B" runs the block only when A and B are equal once the tokens are replaced.
	/// Other lines starting with "--" are left out.
	/// </summary>
	internal class SQLScriptParser
	{
		private int m_line;

		public void Reset()
		{
			m_line = 0;
		}

		public void ParseLine(string line, SQLScriptBlock block)
		{
			m_line++;
			string trimmed = line.Trim();

			if (string.Equals(trimmed, "GO", StringComparison.OrdinalIgnoreCase))
			{
				block.Complete = true;
				block.EndLine = m_line;
				return;
			}

			if (trimmed.StartsWith("--@"))
			{
				string[] words = trimmed.Substring(3).Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 2 && words[0] == "message")
					block.MessageID = words[1];
				else if (words.Length == 3 && words[0] == "enable")
					block.Condition = new string[] { words[1], words[2] };
				return;
			}

			if (trimmed.Length == 0 || trimmed.StartsWith("--"))
				return;

			block.AddLine(line, m_line);
		}
	}

	/// <summary>One block of a database script, with its tokens replaced.</summary>
	internal class SQLScriptBlock
	{
		private static readonly Regex m_useExpression = new Regex(@"^\s*USE\s", RegexOptions.IgnoreCase);
		private readonly StringBuilder m_text = new StringBuilder();

		public Dictionary<string, string> Replacements { get; set; }
		public bool Complete { get; set; }
		public string MessageID { get; set; }
		public string[] Condition { get; set; }
		public int StartLine { get; private set; }
		public int EndLine { get; set; }

		/// <summary>True once the block holds a USE statement, which selects the new database.</summary>
		public bool HasSelectDatabase { get; private set; }

		public bool Enabled
		{
			get { return Condition == null || string.Equals(Replace(Condition[0]), Replace(Condition[1]), StringComparison.OrdinalIgnoreCase); }
		}

		public void AddLine(string line, int lineNumber)
		{
			if (m_text.Length == 0)
				StartLine = lineNumber;
			EndLine = lineNumber;
			if (m_useExpression.IsMatch(line))
				HasSelectDatabase = true;
			m_text.AppendLine(line);
		}

		/// <summary>The block's progress message, formatted with the database name.</summary>
		public string GetMessage()
		{
			PropertyInfo property = typeof(Resources).GetProperty(MessageID, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
			string format = property != null ? (string)property.GetValue(null, null) : MessageID;
			return string.Format(format, Replace("$(dbname)"));
		}

		public void Reset()
		{
			m_text.Length = 0;
			Complete = false;
			MessageID = null;
			Condition = null;
			HasSelectDatabase = false;
			StartLine = EndLine = 0;
		}

		public override string ToString()
		{
			return Replace(m_text.ToString()).Trim();
		}

		private string Replace(string text)
		{
			if (Replacements != null)
				foreach (KeyValuePair<string, string> token in Replacements)
					text = text.Replace(token.Key, token.Value);
			return text;
		}
	}
}
