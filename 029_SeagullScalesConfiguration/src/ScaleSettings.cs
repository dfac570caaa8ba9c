/*
 * Holds the settings of one scale display as a tree of plain classes that XmlSerializer turns to
 * and from a string. The property initializers give the defaults: XmlSerializer creates each
 * object with them and then overwrites only the elements present in the XML, so older or partial
 * XML still loads with sensible values. Serialize writes the root with no namespace declarations,
 * and Deserialize reads that form back.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;

namespace Seagull.Scales.Configuration
{
    /// <summary>
    /// The settings of a scale display on a form or label: which scale, which units, capture
    /// behaviour and appearance. Stored as XML by the host.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlRoot(ElementName = "ScaleSettings", Namespace = "", IsNullable = false)]
    public class ScaleSettings
    {
        public string ScaleName { get; set; }
        /// <summary>
        /// Pounds is used when the XML has no WeightUnits element.
        /// </summary>
        public Weight.WeightUnits WeightUnits { get; set; } = Weight.WeightUnits.Pounds;
        public bool AutoCaptureStableWeight { get; set; }
        public bool PrintAfterCapture { get; set; }
        /// <summary>
        /// Created up front so a new ScaleSettings serializes the whole appearance tree; an element
        /// in the XML replaces it.
        /// </summary>
        public ScaleAppearanceSettings ScaleAppearanceSettings { get; set; } = new ScaleAppearanceSettings();

        /// <summary>Null or empty text gives null.</summary>
        public static ScaleSettings Deserialize(string xml)
        {
            // Null or empty text gives null instead of a serializer error. Malformed XML still
            // throws from XmlSerializer.
            if (string.IsNullOrEmpty(xml))
                return null;
            using (StringReader reader = new StringReader(xml))
            {
                return (ScaleSettings)new XmlSerializer(typeof(ScaleSettings)).Deserialize(reader);
            }
        }

        public string Serialize()
        {
            using (StringWriter writer = new StringWriter())
            {
                // Registering the empty prefix with the empty namespace keeps XmlSerializer from
                // adding its xsi and xsd declarations to the root element.
                XmlSerializerNamespaces noNamespace = new XmlSerializerNamespaces();
                noNamespace.Add("", "");
                new XmlSerializer(typeof(ScaleSettings)).Serialize(writer, this, noNamespace);
                // StringWriter reports UTF-16, so the XML declaration in the returned text names
                // utf-16.
                return writer.ToString();
            }
        }
    }

    /// <summary>
    /// XmlSerializer stores the members by name, so renaming one breaks XML saved earlier.
    /// </summary>
    public enum ScaleDisplayType
    {
        Digital,
        Circular
    }

    /// <summary>How a scale display looks: gauge type, border, weights and buttons shown.</summary>
    [Serializable]
    public class ScaleAppearanceSettings
    {
        public ScaleDisplayType ScaleType { get; set; } = ScaleDisplayType.Digital;
        /// <summary>
        /// With no XML value, the border defaults to Fixed3D.
        /// </summary>
        public ScaleDisplayBorderStyle ScaleBorderStyle { get; set; } = ScaleDisplayBorderStyle.Fixed3D;
        public int DecimalPlaces { get; set; } = 2;
        public bool ShowWeightUnits { get; set; } = true;
        public bool ShowNetWeight { get; set; } = true;
        public bool ShowGrossWeight { get; set; }
        public bool ShowTareWeight { get; set; } = true;
        public bool ShowCapturedWeight { get; set; } = true;
        public bool ShowCaptureButton { get; set; } = true;
        public bool ShowTareButton { get; set; } = true;
        public bool ShowClearTareWeightButton { get; set; } = true;
        public CircularScaleProperties CircularScaleProperties { get; set; } = new CircularScaleProperties();
        public DigitalScaleProperties DigitalScaleProperties { get; set; } = new DigitalScaleProperties();
    }

    /// <summary>The dial of a circular scale display.</summary>
    [Serializable]
    public class CircularScaleProperties
    {
        /// <summary>
        /// With no XML values, the dial runs from 0 to 100 with 10 major and 2 minor tick
        /// divisions.
        /// </summary>
        public float MinValue { get; set; }
        public float MaxValue { get; set; } = 100.0f;
        public int MajorTickDivisions { get; set; } = 10;
        public int MinorTickDivisions { get; set; } = 2;
        public float TickMarkTextPointSize { get; set; } = 8.0f;
    }

    /// <summary>The digits of a digital scale display.</summary>
    [Serializable]
    public class DigitalScaleProperties
    {
        /// <summary>
        /// With no XML values, a digital display has DigitCount 6 and DecimalDigits 2.
        /// </summary>
        public int DigitCount { get; set; } = 6;
        public int DecimalDigits { get; set; } = 2;
    }
}
