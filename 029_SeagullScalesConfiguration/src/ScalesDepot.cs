/*
 * Holds the list of configured scales and moves it between an XML file and memory. Load and Save
 * are static: Load gives an empty depot for a missing or empty file, and both wrap any failure in
 * their own exception type, keeping the original as the inner exception. Validate updates each
 * stored scale against a models depot (model renames, missing or unusable protocol settings) and
 * reports whether anything changed, so the caller knows the depot needs saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;

namespace Seagull.Scales.Configuration
{
    /// <summary>
    /// The scales set up on this machine, kept in an XML file.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "ScalesDepot", Namespace = "", IsNullable = false)]
    public class ScalesDepot
    {
        /// <summary>
        /// Never null: the Scales setter replaces null with an empty list.
        /// </summary>
        private List<ScaleDefinition> _scales = new List<ScaleDefinition>();

        public static string FileName { get; set; }

        /// <summary>
        /// In XML the list appears as a Scales element holding one Scale element per definition.
        /// </summary>
        [XmlArray("Scales")]
        [XmlArrayItem("Scale", typeof(ScaleDefinition), IsNullable = false)]
        public List<ScaleDefinition> Scales { get { return _scales; } set { _scales = value ?? new List<ScaleDefinition>(); } }

        /// <summary>
        /// A missing or empty file gives an empty depot; a file that cannot be read throws
        /// ScalesDepotLoadException.
        /// </summary>
        public static ScalesDepot Load(string scalesDepotFullPath)
        {
            try
            {
                // The existence and length checks sit inside the try, so their I/O errors are
                // wrapped too. A zero-length file is treated like a missing one.
                if (File.Exists(scalesDepotFullPath) && new FileInfo(scalesDepotFullPath).Length > 0)
                {
                    using (FileStream fileStream = new FileStream(scalesDepotFullPath, FileMode.Open, FileAccess.Read))
                    {
                        return (ScalesDepot)new XmlSerializer(typeof(ScalesDepot)).Deserialize(fileStream);
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure, including malformed XML, becomes a ScalesDepotLoadException with
                // the same message and the original as its inner exception.
                throw new ScalesDepotLoadException(exc.Message, exc);
            }
            return new ScalesDepot();
        }

        public static void Save(string scalesDepotFullPath, ScalesDepot scalesDepot)
        {
            try
            {
                // FileMode.Create replaces any existing file of that name.
                using (FileStream fileStream = new FileStream(scalesDepotFullPath, FileMode.Create))
                {
                    // As in ScaleSettings, the empty namespace pair stops XmlSerializer from
                    // writing xsi and xsd declarations.
                    XmlSerializerNamespaces noNamespace = new XmlSerializerNamespaces();
                    noNamespace.Add("", "");
                    new XmlSerializer(typeof(ScalesDepot)).Serialize(fileStream, scalesDepot, noNamespace);
                }
            }
            catch (Exception exc)
            {
                throw new ScalesDepotSaveException(exc.Message, exc);
            }
        }

        /// <summary>
        /// Brings each scale in line with the models depot: a model found under an old name gets
        /// its current name, missing protocol settings get defaults, and settings the protocol
        /// cannot use are reset. Returns true when nothing had to change.
        /// </summary>
        public bool Validate(ScaleModelsDepot scaleModelsDepot)
        {
            bool unchanged = true;
            foreach (ScaleDefinition scale in _scales)
            {
                ScaleModel model;
                // The stored model name is looked up as a key. When the key maps to a model whose
                // current name differs, the name is updated. For example, a scale holding
                // "OldName", whose key maps to a model named "NewName", is changed to "NewName".
                // Names that are not keys are left as they are.
                if (scale.ScaleModel != null && scaleModelsDepot.ModelsMap.TryGetValue(scale.ScaleModel, out model) && model.Name != scale.ScaleModel)
                {
                    scale.ScaleModel = model.Name;
                    unchanged = false;
                }
                // Null settings are replaced before the Validate call below, which would otherwise
                // be called on null.
                if (scale.ProtocolSettings == null)
                {
                    scale.ProtocolSettings = new ProtocolSettings();
                    unchanged = false;
                }
                // Stays null when the scale has no protocol name or the name is not in
                // ScaleProtocolsMap, and is passed to Validate in that state.
                ProtocolBase protocol = null;
                if (scale.ProtocolName != null)
                    scaleModelsDepot.ScaleProtocolsMap.TryGetValue(scale.ProtocolName, out protocol);
                try
                {
                    // The result is combined with &=, so one scale that reports false makes the
                    // whole result false.
                    unchanged &= scale.ProtocolSettings.Validate(protocol);
                }
                catch (ArgumentOutOfRangeException)
                {
                    // Only ArgumentOutOfRangeException leads to a reset to new default settings;
                    // any other exception from Validate propagates to the caller.
                    scale.ProtocolSettings = new ProtocolSettings();
                    unchanged = false;
                }
            }
            return unchanged;
        }
    }

    /// <summary>
    /// Each of these four exception types carries the message and inner exception of the failure it
    /// wraps.
    /// </summary>
    public class ScalesDepotLoadException : ApplicationException
    {
        public ScalesDepotLoadException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ScalesDepotSaveException : ApplicationException
    {
        public ScalesDepotSaveException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ScaleModelsDepotLoadException : ApplicationException
    {
        public ScaleModelsDepotLoadException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ScaleModelsDepotSaveException : ApplicationException
    {
        public ScaleModelsDepotSaveException(string message, Exception innerException) : base(message, innerException) { }
    }
}
