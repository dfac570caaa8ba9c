/*
 * Reads and writes public properties by name, matching names case-insensitively under the
 * invariant culture. Both accessors find the property through GetPropertyByName and return the
 * default or false when no name matches.
 */
namespace Seagull.Framework.Utility
{
    #region using

    using System;
    using System.Reflection;

    #endregion

    public static class ReflectionUtility
    {
        public static TVal GetPropertyValue<TObj, TVal>(TObj theObject, string propertyName)
        {
            PropertyInfo pi = GetPropertyByName(theObject, propertyName);
            // The value is cast to TVal, so a property whose value has another type throws instead
            // of returning the default.
            return (pi == null)
                       ? default(TVal)
                       : (TVal) pi.GetValue(theObject, null);
        }

        public static bool SetPropertyValue<TObj, TVal>(TObj theObject, TVal theValue, string propertyName)
        {
            PropertyInfo pi = GetPropertyByName(theObject, propertyName);
            if (pi == null)
            {
                return false;
            }
            pi.SetValue(theObject, theValue, null);
            return true;
        }

        public static PropertyInfo GetPropertyByName<TObj>(TObj theObject, string propertyName)
        {
            // GetType gives the runtime type, so a derived class's properties are found even when
            // TObj is a base type.
            PropertyInfo[] pis = theObject.GetType().GetProperties();
            if (pis == null || pis.Length == 0)
            {
                return null;
            }
            foreach (PropertyInfo pi in pis)
            {
                // The first match in GetProperties order wins when names differ only in case.
                if (CompareStringsInvariantIgnore(propertyName, pi.Name))
                {
                    return pi;
                }
            }
            return null;
        }

        public static bool CompareStringsInvariantIgnore(string s1, string s2)
        {
            return String.Compare(s1, s2, StringComparison.InvariantCultureIgnoreCase) == 0;
        }
    }
}
