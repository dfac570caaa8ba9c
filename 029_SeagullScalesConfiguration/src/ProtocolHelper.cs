using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Serialization;

namespace Seagull.Scales.Configuration
{
    /// <summary>
    /// A protocol the user defines with response patterns, kept in the models depot.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class UserDefinedProtocol : Generic
    {
        public UserDefinedProtocol()
            : this(string.Empty)
        {
        }

        public UserDefinedProtocol(string name)
            : base(name)
        {
        }

        public override object Clone()
        {
            UserDefinedProtocol clone = null;
            return GenericClone(ref clone);
        }
    }

    /// <summary>
    /// The protocols built into the scale library.
    /// </summary>
    public static class ProtocolHelper
    {
        /// <summary>New instances on each call, keyed by protocol name.</summary>
        public static Dictionary<string, ProtocolBase> SupportedProtocols
        {
            get
            {
                Dictionary<string, ProtocolBase> protocols = new Dictionary<string, ProtocolBase>();
                foreach (ProtocolBase protocol in new ProtocolBase[] { new NCI(), new OhausAdventurer(), new OhausCHBx11() })
                    protocols[protocol.Name] = protocol;
                return protocols;
            }
        }
    }

    /// <summary>
    /// An object that prepares itself before it is written to XML and completes itself after it is read.
    /// </summary>
    public interface IXmlSerialization
    {
        void SerializationProlog();
        void SerializationEpilog();
    }

    /// <summary>
    /// Calls the prolog or epilog of the serialized members (and list items) of an object that
    /// implement IXmlSerialization.
    /// </summary>
    public static class XmlSerializationHelper
    {
        public static void CallSerializationProlog(object owner)
        {
            foreach (IXmlSerialization member in SerializedMembers(owner))
                member.SerializationProlog();
        }

        public static void CallSerializationEpilog(object owner)
        {
            foreach (IXmlSerialization member in SerializedMembers(owner))
                member.SerializationEpilog();
        }

        private static IEnumerable<IXmlSerialization> SerializedMembers(object owner)
        {
            foreach (PropertyInfo property in owner.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0 || property.IsDefined(typeof(XmlIgnoreAttribute), true))
                    continue;
                object value = property.GetValue(owner, null);
                if (value is IXmlSerialization && value != owner)
                    yield return (IXmlSerialization)value;
                else if (value is IEnumerable && !(value is string))
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        if (item is IXmlSerialization)
                            yield return (IXmlSerialization)item;
                    }
                }
            }
        }
    }
}
