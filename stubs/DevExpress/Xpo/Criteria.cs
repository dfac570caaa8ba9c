// Stand-in for the control suite's criteria language: keeps the criteria string and turns it into a SQL WHERE clause.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering
{
    public class CriteriaOperator
    {
        private readonly string _text;
        private readonly object[] _parameters;

        private CriteriaOperator(string text, object[] parameters)
        {
            _text = text;
            _parameters = parameters ?? new object[0];
        }

        public static CriteriaOperator Parse(string criteria, params object[] parameters)
        {
            return string.IsNullOrEmpty(criteria) ? null : new CriteriaOperator(criteria, parameters);
        }

        public override string ToString() { return _text; }

        /// <summary>
        /// The WHERE clause for the criteria: [Property] names become the mapped columns, ? the
        /// given parameters in order, #date# literals quoted strings; And/Or/Not and comparisons stay.
        /// </summary>
        public string ToSql(Func<string, string> column, List<object> parameters)
        {
            int next = 0;
            string sql = Regex.Replace(_text, @"\[([^\]]+)\](?:\.\[[^\]]+\])*|\?|#([^#]+)#|'(?:[^']|'')*'", m =>
            {
                if (m.Value.StartsWith("'"))
                    return m.Value;
                if (m.Value == "?")
                {
                    parameters.Add(_parameters[next++]);
                    return "@p" + (parameters.Count - 1);
                }
                if (m.Groups[2].Success)
                {
                    parameters.Add(DateTime.Parse(m.Groups[2].Value));
                    return "@p" + (parameters.Count - 1);
                }
                return column(m.Value.Replace("[", "").Replace("]", ""));
            });
            return sql;
        }
    }
}
