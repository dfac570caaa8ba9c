/*
 * Shrinks a value to what differs from another. A reference value becomes null when equal, and
 * otherwise its own Diff trims it. A value-type member loses its specified flag when both flag and
 * value match. Equal and Equals give equality over IEquatable that tolerates null.
 */
using System;
using System.Xml.Serialization;
using Seagull.Librarian.Core;

namespace Seagull.Librarian.Core
{
    public static class XmlDataServiceHelper
    {
        public static void Diff<T>(ref T me, T other) where T : class, IDifferable<T>, IEquatable<T>
        {
            if (me != null)
            {
                if (me.Equals(other))
                {
                    me = null;
                }
                else if (other != null)
                {
                    me.Diff(other);
                }
            }
        }

        public static void Diff<T>(ref bool meSpecified, bool otherSpecified, T me, T other) where T : struct
        {
            // Example: both flags true and both values 5 clears meSpecified, while flags true and
            // false keep it even with equal values.
            if (meSpecified == otherSpecified && me.Equals(other))
            {
                meSpecified = false;
            }
        }

        public static bool Equal<T>(T x, T y) where T : class, IEquatable<T>
        {
            if (object.ReferenceEquals(x, y))
            {
                return true;
            }
            if (object.ReferenceEquals(x, null) || object.ReferenceEquals(y, null))
            {
                return false;
            }
            return x.Equals(y);
        }

        public static bool Equals<T>(T me, object obj) where T : class, IEquatable<T>
        {
            if (obj == null)
            {
                return false;
            }
            T other = obj as T;
            if (other == null)
            {
                return false;
            }
            return me.Equals(other);
        }
    }
}
