/*
 * Copies one data row onto a vault entity by reflection, turning database nulls into null.
 * FillEntityFromDataRow loops over the row's table columns and finds the property whose key in
 * FieldInfoByName is the column name. It passes the raw cell through GetPropertyValue and sets the
 * result on the entity.
 */
using System;
using System.Data;
using Seagull.Framework;
using System.Reflection;


namespace Seagull.Librarian.Core.DataAccess
{
    internal class DbSupport
    {
        #region Constants

        /// <summary>
        /// IdentityNone takes int.MinValue, one below IdentityMin, so it lies outside the
        /// IdentityMin to IdentityMax range.
        /// </summary>
        public const int IdentityNone = int.MinValue;
        public const int IdentityMin = int.MinValue + 1;
        public const int IdentityMax = int.MaxValue;

        #endregion

        #region Public Methods

        public static void FillEntityFromDataRow(DataRow row, VaultEntity entity)
        {
            // A null row leaves the entity untouched.
            if (row == null)
            {
                return;
            }

            // Add properties

            foreach (DataColumn column in row.Table.Columns)
            {
                PropertyInfo p = entity.FieldInfoByName[column.ColumnName];

                object value = GetPropertyValue(p, row[column]);

                p.SetValue(entity, value, null);
            }
        }

        #endregion

        #region Private Methods

        private static object GetPropertyValue(PropertyInfo p, object fieldValue)
        {
            // Transfer DBNull to null

            object value = fieldValue;

            // A DBNull cell becomes null, so the property receives null rather than a DBNull
            // object.
            if (value.GetType() == typeof(DBNull))
            {
                value = null;
            }

            return value;
        }

        #endregion
    }
}
