/*
 * Keeps the scale protocols and scale models known to the configuration, merging built-in ones
 * read from an embedded resource with user-defined ones read from an XML file. Lookups go through
 * two dictionaries, while XML serialization goes through two lists: SerializationProlog fills the
 * lists from the dictionary entries that are not built in, and SerializationEpilog rebuilds the
 * dictionaries after reading. One shared instance is loaded lazily from FileName, so FileName must
 * be set before Instance or InstanceShowError is first read. Load and Save wrap any failure in
 * depot-specific exceptions.
 */
using System.Windows.Forms;
using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Seagull.Scales.Configuration
{
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "ScaleModelsDepot", Namespace = "", IsNullable = false)]
    public class ScaleModelsDepot : ICloneable, IXmlSerialization
    {
        #region Static methods
        /// <summary>
        /// Shared by Instance and InstanceShowError; once set it is not reloaded unless the
        /// Instance setter replaces it.
        /// </summary>
        private static ScaleModelsDepot m_instance;
        /// <summary>
        /// Like Instance, but a load failure is shown in a message box instead of thrown, and the
        /// finally block then puts a depot with only built-in entries in place, so whatever this
        /// returns is not null.
        /// </summary>
        public static ScaleModelsDepot InstanceShowError
        {
            get
            {
                try
                {
                    if (m_instance == null)
                    {
                        m_instance = ScaleModelsDepot.Load(FileName);
                    }
                    return m_instance;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format(
                        Seagull.Scales.Configuration.Properties.Resources.IdsCannotLoadModelSettings,
                        ex.Message),
                        Seagull.Scales.Configuration.Properties.Resources.IdsScaleError,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                finally
                {
                    // On the success path Load never returns null, so this only acts after the
                    // catch has run.
                    if (m_instance == null)
                    {
                        m_instance = new ScaleModelsDepot(true);
                    }
                }
                return m_instance;
            }
        }
        private static string m_fileName;
        /// <summary>
        /// Loads from FileName on first read; unlike InstanceShowError, a
        /// ScaleModelsDepotLoadException reaches the caller. The setter lets callers replace the
        /// shared depot before calling Save().
        /// </summary>
        public static ScaleModelsDepot Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = ScaleModelsDepot.Load(FileName);
                }
                return m_instance;
            }
            set
            {
                m_instance = value;
            }
        }
        public static string FileName
        {
            get
            {
                return m_fileName;
            }
            set
            {
                m_fileName = value;
            }
        }

        /// <summary>
        /// A missing or zero-byte file, or a null path (File.Exists is false), is not an error and
        /// yields a depot holding only built-in entries. Any exception while reading, including
        /// from the XML reader, is rethrown as ScaleModelsDepotLoadException with the original as
        /// inner exception.
        /// </summary>
        public static ScaleModelsDepot Load(string scaleModelsDepotFullPath)
        {
            ScaleModelsDepot toReturn = null;
            try
            {
                if (File.Exists(scaleModelsDepotFullPath))
                {
                    FileInfo fileInfo = new FileInfo(scaleModelsDepotFullPath);
                    if (fileInfo.Length > 0)
                    {
                        using (FileStream fileStream = new FileStream(scaleModelsDepotFullPath, FileMode.Open, FileAccess.Read))
                        {
                            toReturn = ScaleModelsDepot.Deserialize(fileStream);
                            fileStream.Close();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new ScaleModelsDepotLoadException(exc.Message, exc);
            }
            return toReturn ?? new ScaleModelsDepot(true);
        }

        /// <summary>
        /// Reading Instance here loads the depot first if it was never read.
        /// </summary>
        public static void Save()
        {
            Save(FileName, Instance);
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file; any failure is rethrown as
        /// ScaleModelsDepotSaveException.
        /// </summary>
        public static void Save(string scalesDepotFullPath, ScaleModelsDepot scaleModelsDepot)
        {
            try
            {
                using (FileStream fileStream = new FileStream(scalesDepotFullPath, FileMode.Create))
                {
                    ScaleModelsDepot.Serialize(scaleModelsDepot, fileStream);
                    fileStream.Close();
                }
            }
            catch (Exception exc)
            {
                throw new ScaleModelsDepotSaveException(exc.Message, exc);
            }
        }

        /// <summary>
        /// Runs the epilog so the dictionaries are filled from the parsed lists and the built-in
        /// resource.
        /// </summary>
        public static ScaleModelsDepot Deserialize(String xml)
        {
            ScaleModelsDepot toReturn = DeserializeNoEpilog(xml);
            toReturn.SerializationEpilog();
            return toReturn;
        }

        /// <summary>
        /// Used by SerializationEpilog to parse the built-in resource; running the epilog there
        /// would parse the resource again and recurse without end.
        /// </summary>
        private static ScaleModelsDepot DeserializeNoEpilog(String xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ScaleModelsDepot));
            using (TextReader reader = new StringReader(xml))
            {
                return (ScaleModelsDepot)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Same as the string overload but reads from a stream; Load uses this one.
        /// </summary>
        public static ScaleModelsDepot Deserialize(Stream stream)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ScaleModelsDepot));
            ScaleModelsDepot toReturn = (ScaleModelsDepot)serializer.Deserialize(stream);
            toReturn.SerializationEpilog();
            return toReturn;
        }

        /// <summary>
        /// The prolog runs first so the written lists match the current dictionaries; the empty
        /// namespace mapping keeps xmlns declarations off the root element.
        /// </summary>
        public static String Serialize(ScaleModelsDepot scaleModelsDepot)
        {
            scaleModelsDepot.SerializationProlog();
            XmlSerializer serializer = new XmlSerializer(typeof(ScaleModelsDepot));
            TextWriter writer = new StringWriter();
            XmlSerializerNamespaces noNamespace = new XmlSerializerNamespaces();
            noNamespace.Add("", "");
            serializer.Serialize(writer, scaleModelsDepot, noNamespace);
            return writer.ToString();
        }

        /// <summary>
        /// Leaves the stream open; Save closes it.
        /// </summary>
        public static void Serialize(ScaleModelsDepot scaleModelsDepot, Stream stream)
        {
            scaleModelsDepot.SerializationProlog();
            XmlSerializer serializer = new XmlSerializer(typeof(ScaleModelsDepot));
            XmlSerializerNamespaces noNamespace = new XmlSerializerNamespaces();
            noNamespace.Add("", "");
            serializer.Serialize(stream, scaleModelsDepot, noNamespace);
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Needed by XmlSerializer; leaves both dictionaries empty, which Clone relies on before
        /// filling them.
        /// </summary>
        public ScaleModelsDepot()
        {
        }

        /// <summary>
        /// With true, the lists are still empty, so the dictionaries end up holding only built-in
        /// protocols and models.
        /// </summary>
        public ScaleModelsDepot(bool loadPredefinedModels)
        {
            if (loadPredefinedModels)
            {
                SerializationEpilog();
            }
        }
        #endregion

        #region Poperties
        /// <summary>
        /// Keyed by protocol name, holding both built-in and user protocols; not written to XML.
        /// </summary>
        private Dictionary<string, ProtocolBase> m_scaleProtocolsMap = new Dictionary<string, ProtocolBase>();
        [XmlIgnore]
        public Dictionary<string, ProtocolBase> ScaleProtocolsMap
        {
            get
            {
                return m_scaleProtocolsMap;
            }
            set
            {
                m_scaleProtocolsMap = value ?? new Dictionary<string, ProtocolBase>();
            }
        }

        /// <summary>
        /// The XML form of the user protocols; rebuilt by the prolog and merged into the map by the
        /// epilog. A null assignment becomes an empty list.
        /// </summary>
        private List<UserDefinedProtocol> m_customScaleProtocols = new List<UserDefinedProtocol>();
        [XmlArray("Protocols", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("Protocol", typeof(UserDefinedProtocol), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<UserDefinedProtocol> CustomScaleProtocols
        {
            get
            {
                return m_customScaleProtocols;
            }
            set
            {
                m_customScaleProtocols = value ?? new List<UserDefinedProtocol>();
            }
        }

        /// <summary>
        /// A built-in model is stored under its name and under each non-empty old name, so one
        /// object can appear under several keys.
        /// </summary>
        private Dictionary<string, ScaleModel> m_modelsMap = new Dictionary<string, ScaleModel>();
        [XmlIgnore]
        public Dictionary<string, ScaleModel> ModelsMap
        {
            get
            {
                return m_modelsMap;
            }
            set
            {
                m_modelsMap = value ?? new Dictionary<string, ScaleModel>();
            }
        }

        /// <summary>
        /// The XML form of the user models; rebuilt by the prolog from map entries not marked built
        /// in.
        /// </summary>
        private List<ScaleModel> m_models = new List<ScaleModel>();
        [XmlArray("Models", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("Model", typeof(ScaleModel), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<ScaleModel> Models
        {
            get
            {
                return m_models;
            }
            set
            {
                m_models = value ?? new List<ScaleModel>();
            }
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Copies only the two dictionaries, cloning each value per key, so a model stored under
        /// three keys becomes three separate copies. The lists stay empty until the next prolog
        /// rebuilds them.
        /// </summary>
        public object Clone()
        {
            ScaleModelsDepot scaleModelsDepot = new ScaleModelsDepot();
            foreach (KeyValuePair<string, ProtocolBase> keyValuePair in ScaleProtocolsMap)
            {
                scaleModelsDepot.ScaleProtocolsMap[keyValuePair.Key] = (ProtocolBase)keyValuePair.Value.Clone();
            }
            foreach (KeyValuePair<string, ScaleModel> keyValuePair in ModelsMap)
            {
                scaleModelsDepot.ModelsMap[keyValuePair.Key] = (ScaleModel)keyValuePair.Value.Clone();
            }
            return scaleModelsDepot;
        }
        #endregion

        #region IXmlSerialization Members
        /// <summary>
        /// Only entries with BuiltIn false are written, so built-in protocols and models, and the
        /// old-name keys that point to them, never reach the file.
        /// </summary>
        public void SerializationProlog()
        {
            XmlSerializationHelper.CallSerializationProlog(this);

            //populate CustomScaleProtocols from ScaleProtocolsMap
            CustomScaleProtocols = new List<UserDefinedProtocol>();
            foreach (KeyValuePair<string, ProtocolBase> keyValuePair in ScaleProtocolsMap)
            {
                if (!keyValuePair.Value.BuiltIn)
                {
                    CustomScaleProtocols.Add(keyValuePair.Value as UserDefinedProtocol);
                }
            }

            //populate Models from ModelsMap
            Models = new List<ScaleModel>();
            foreach (KeyValuePair<string, ScaleModel> keyValuePair in ModelsMap)
            {
                if (!keyValuePair.Value.BuiltIn)
                {
                    Models.Add(keyValuePair.Value);
                }
            }
        }
        /// <summary>
        /// Order matters: supported protocols go in first, then resource protocols, then user
        /// protocols, each overwriting same-named keys. For example, if the resource and the user
        /// list both hold protocol X, the map keeps the user's. Models follow the same order.
        /// </summary>
        public void SerializationEpilog()
        {
            //populate ScaleProtocolsMap
            ScaleProtocolsMap = new Dictionary<string, ProtocolBase>();
            // Parsed without the epilog; a new set of objects is created on every call.
            ScaleModelsDepot model = ScaleModelsDepot.DeserializeNoEpilog(Properties.Resources.BuiltInScaleModels);
            foreach (KeyValuePair<string, ProtocolBase> keyValuePair in ProtocolHelper.SupportedProtocols)
            {
                //add built-in protocol to ScaleProtocolsMap
                keyValuePair.Value.BuiltIn = true;
                ScaleProtocolsMap[keyValuePair.Key] = keyValuePair.Value;
            }
            //add built-in custom protocols to ScaleProtocolsMap
            foreach (UserDefinedProtocol protocol in model.CustomScaleProtocols)
            {
                protocol.BuiltIn = true;
                ScaleProtocolsMap[protocol.Name] = protocol;
            }
            //add user custom protocols to ScaleProtocolsMap
            foreach (UserDefinedProtocol protocol in CustomScaleProtocols)
            {
                ScaleProtocolsMap[protocol.Name] = protocol;
            }

            //populate ModelsMap
            ModelsMap = new Dictionary<string, ScaleModel>();
            //add built-in models to ModelsMap
            foreach (ScaleModel scaleModel in model.Models)
            {
                scaleModel.BuiltIn = true;
                ModelsMap[scaleModel.Name] = scaleModel;
                // Each non-empty old name becomes an extra key pointing to the same model object.
                if (scaleModel.OldNames != null &&
                    scaleModel.OldNames.Count > 0)
                {
                    foreach (String oldName in scaleModel.OldNames)
                    {
                        if (!String.IsNullOrEmpty(oldName))
                        {
                            ModelsMap[oldName] = scaleModel;
                        }
                    }
                }
            }
            //add user custom models to ModelsMap
            foreach (ScaleModel scaleModel in Models)
            {
                // Added last, so a user model whose name matches a built-in name or old name
                // replaces that entry.
                ModelsMap[scaleModel.Name] = scaleModel;
            }

            // Called last so it runs after both dictionaries are rebuilt.
            XmlSerializationHelper.CallSerializationEpilog(this);
        }
        #endregion
    }
}
