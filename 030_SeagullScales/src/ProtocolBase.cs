/*
 * Buffers ASCII text from a scale and extracts weights and tare acknowledgments from it through
 * string parse hooks that a protocol subclass overrides. Each public byte-array parse call appends
 * its bytes to m_data and hands the whole accumulated string to the matching string parser. It
 * then logs the outcome and either drops the matched span or trims the buffer, so a reading split
 * across several reads is found once the rest arrives. Because m_data persists between calls, all
 * parse calls on one instance share one buffer, and ClearDataBuffer resets it. The same object
 * also holds the command bytes and response patterns that describe a scale, which are
 * XML-serialized and copied by Clone.
 */
#region using

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Serialization;

#endregion

namespace Seagull.Scales
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    public class ProtocolBase : IScale, ICloneable
    {
        /// <summary>
        /// Limit, in characters, on m_data after a parse that finds nothing: only the newest 512
        /// characters are kept, so unmatched input cannot grow the buffer without bound.
        /// </summary>
        private const int MaxDataLenght = 512;

        /// <summary>
        /// Initializes a new instance of the ProtocolBase class.
        /// </summary>
        public ProtocolBase(string name)
        {
            // Goes through the Name setter, so a null name is stored as an empty string.
            Name = name;
        }

        #region Parse weight delegate

        /// <summary>
        /// Shared shape of the three string weight parsers, which lets ParseWeight run the same
        /// buffer, log and trim steps for stable, immediate and tare readings. A parser gets the
        /// whole buffered text and sets foundIndex and foundLength to the span it consumed. Both
        /// start at zero, and leaving foundLength at zero means nothing is removed.
        /// </summary>
        private delegate Weight ParseWeightDelegate(string data,
               ref int foundIndex, ref int foundLength,
               out Weight netWeight, out Weight grossWeight, out Weight tareWeight);

        #endregion

        #region Parse protocol methods

        /// <summary>
        /// String hook for a stable reading, reached from the byte-array overload through
        /// ParseWeight. The base version throws, so the byte-array ParseStableWeight only works
        /// once this is overridden. A null return means no weight, and logging and TestData treat
        /// it that way.
        /// </summary>
        protected virtual Weight ParseStableWeight(string data,
                       ref int foundIndex, ref int foundLength,
                       out Weight netWeight, out Weight grossWeight, out Weight tareWeight)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Same contract as the string ParseStableWeight, but for an immediate reading; reached
        /// from the byte-array ParseImmediateWeight.
        /// </summary>
        protected virtual Weight ParseImmediateWeight(string data,
                       ref int foundIndex, ref int foundLength,
                       out Weight netWeight, out Weight grossWeight, out Weight tareWeight)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Same contract for a tare reading, reached from the byte-array ParseTareWeight.
        /// </summary>
        protected virtual Weight ParseTareWeight(string data,
                       ref int foundIndex, ref int foundLength,
                       out Weight netWeight, out Weight grossWeight, out Weight tareWeight)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Hook for a tare acknowledgment: null means none was recognized and is logged as "null".
        /// The found span is consumed exactly as in the weight parsers.
        /// </summary>
        protected virtual bool? ParseTareAcknowledgment(string data, ref int foundIndex, ref int foundLength)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        // Event
        protected bool IsDataParsedEventNull()
        {
            return (DataParsed == null);
        }

        protected void InvokeDataParsed(DataParsedEventArgs args)
        {
            // Raises DataParsed with this instance as sender; with no subscribers nothing happens.
            if (DataParsed != null)
                DataParsed(this, args);
        }

        public virtual Weight ParseImmediateWeight(byte[] inBoundData, int inBoundByteCount, out Weight netWeight, out Weight grossWeight, out Weight tareWeight)
        {
            // The method group binds virtually, so if a derived class overrides the string
            // ParseImmediateWeight, ParseWeight calls that override.
            return ParseWeight(inBoundData, inBoundByteCount, ParseImmediateWeight, out netWeight, out grossWeight, out tareWeight);
        }

        public virtual Weight ParseStableWeight(byte[] inBoundData, int inBoundByteCount, out Weight netWeight, out Weight grossWeight, out Weight tareWeight)
        {
            return ParseWeight(inBoundData, inBoundByteCount, ParseStableWeight, out netWeight, out grossWeight, out tareWeight);
        }

        public virtual Weight ParseTareWeight(byte[] inBoundData, int inBoundByteCount, out Weight netWeight, out Weight grossWeight, out Weight tareWeight)
        {
            return ParseWeight(inBoundData, inBoundByteCount, ParseTareWeight, out netWeight, out grossWeight, out tareWeight);
        }

        /// <summary>
        /// Appends the new bytes and parses the entire accumulated text rather than only the new
        /// chunk, so a reading split across reads is completed on a later call. If the parser
        /// throws, the appended text stays in m_data, because the trim runs only after a parse
        /// returns.
        /// </summary>
        private Weight ParseWeight(byte[] inBoundData, int inBoundByteCount, ParseWeightDelegate parseWeight,
                                   out Weight netWeight, out Weight grossWeight, out Weight tareWeight)
        {
            // Encoding.ASCII turns every byte above 0x7F into '?', so parsers only see 7-bit text.
            // Only the first inBoundByteCount bytes of the array are decoded.
            m_data += Encoding.ASCII.GetString(inBoundData, 0, inBoundByteCount);
            int foundIndex = 0;
            int foundLength = 0;
            Weight weight = parseWeight(m_data, ref foundIndex, ref foundLength, out netWeight, out grossWeight, out tareWeight);

            // Logs the full buffer before it is trimmed, together with the value and localized
            // unit name, or "null" when nothing was parsed.
            LogUtility.TraceSource.TraceEvent(TraceEventType.Verbose, 0,
                            "Parsing weight: {0}\nResult: {1}",
                            m_data, weight == null ? "null" : weight.Value + Weight.GetLocalizedUnitName(weight.Units));

            // Removes the consumed reading before returning, so the next call does not find the
            // same weight again.
            UpdateDataBuffer(foundIndex, foundLength);

            return weight;
        }

        /// <summary>
        /// Same append, parse, log and trim sequence as ParseWeight, but the result is yes, no or
        /// unknown instead of a weight.
        /// </summary>
        public bool? ParseTareAcknowledgment(byte[] inBoundData, int inBoundByteCount)
        {
            m_data += Encoding.ASCII.GetString(inBoundData, 0, inBoundByteCount);
            int foundIndex = 0;
            int foundLength = 0;

            bool? tareAcknowledgment = ParseTareAcknowledgment(m_data, ref foundIndex, ref foundLength);

            LogUtility.TraceSource.TraceEvent(TraceEventType.Verbose, 0,
                            "Parsing Tare Acknowledgment: {0}\nResult: {1}",
                            m_data, !tareAcknowledgment.HasValue ? "null" : tareAcknowledgment.ToString());

            UpdateDataBuffer(foundIndex, foundLength);

            return tareAcknowledgment;
        }

        /// <summary>
        /// The base protocol never reports a stable reading: all four IsLastParsed checks return
        /// false unless they are overridden.
        /// </summary>
        public virtual bool IsLastParsedWeightStable()
        {
            return false;
        }

        public virtual bool IsLastParsedNetWeightStable()
        {
            return false;
        }

        public virtual bool IsLastParsedGrossWeightStable()
        {
            return false;
        }

        public virtual bool IsLastParsedTareWeightStable()
        {
            return false;
        }

        /// <summary>
        /// Drops everything up to the end of the consumed span, including any text before
        /// foundIndex. For m_data "XX12.3 lb\r\nYY" with foundIndex 2 and foundLength 9, the buffer
        /// becomes "YY". With no match, a 600-character buffer keeps its last 512 characters and
        /// loses the oldest 88.
        /// </summary>
        private void UpdateDataBuffer(int foundIndex, int foundLength)
        {
            if (foundLength > 0)
                m_data = m_data.Substring(foundIndex + foundLength);
            else
            {
                if (m_data.Length > MaxDataLenght)
                    m_data = m_data.Substring(m_data.Length - MaxDataLenght);
            }
        }

        /// <summary>
        /// Empties the shared buffer, so the next parse sees only newly received input.
        /// </summary>
        public virtual void ClearDataBuffer()
        {
            m_data = string.Empty;
        }

        /// <summary>
        /// The base versions of these three checks throw, so each one has to be overridden before
        /// it is called.
        /// </summary>
        public virtual bool ValidateTareResponse()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual bool ValidateZeroResponse()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual bool CanUseScaleTare()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override string ToString()
        {
            // Never null, because the Name setter maps null to an empty string.
            return Name;
        }

        #region ICloneable Members

        public virtual object Clone()
        {
            // Passing a null destination makes Clone(ref) create a plain ProtocolBase, so a
            // derived type that does not override Clone gets back a base instance.
            ProtocolBase protocol = null;
            return Clone(ref protocol);
        }

        /// <summary>
        /// Copies settings onto dst, or onto a new instance carrying this Name when dst is null; a
        /// dst that is passed in keeps its own Name. Command arrays are duplicated, so changing the
        /// copy's bytes leaves the source untouched, while the immutable pattern strings are
        /// shared. Neither the parse buffer nor the DataParsed subscribers are copied.
        /// </summary>
        protected object Clone(ref ProtocolBase dst)
        {
            if (dst == null)
                dst = new ProtocolBase(Name);

            // Null commands are skipped, so dst keeps whatever value it already had for them.
            if (StableWeightCommand != null)
                dst.StableWeightCommand = StableWeightCommand.Clone() as byte[];
            if (ImmediateWeightCommand != null)
                dst.ImmediateWeightCommand = ImmediateWeightCommand.Clone() as byte[];
            if (ZeroCommand != null)
                dst.ZeroCommand = ZeroCommand.Clone() as byte[];
            if (TareCommand != null)
                dst.TareCommand = TareCommand.Clone() as byte[];
            if (ClearTareWeightCommand != null)
                dst.ClearTareWeightCommand = ClearTareWeightCommand.Clone() as byte[];
            if (GetTareWeightCommand != null)
                dst.GetTareWeightCommand = GetTareWeightCommand.Clone() as byte[];
            dst.StableWeightResponsePattern = StableWeightResponsePattern;
            dst.ImmediateWeightResponsePattern = ImmediateWeightResponsePattern;
            dst.TareResponsePattern = TareResponsePattern;
            dst.GetTareWeightResponsePattern = GetTareWeightResponsePattern;
            dst.ClearTareWeightResponsePattern = ClearTareWeightResponsePattern;
            dst.CurrentUnit = CurrentUnit;
            dst.BuiltIn = BuiltIn;

            return dst;
        }

        #endregion

        /// <summary>
        /// Calls to these three empty methods are removed from builds that do not define the DEBUG
        /// symbol.
        /// </summary>
        [Conditional("DEBUG")]
        protected void TestData(string textData, Weight expectedWeight)
        {
        }

        [Conditional("DEBUG")]
        protected void TestDataImmediate(string textData, Weight expectedWeight)
        {
        }

        [Conditional("DEBUG")]
        protected void TestDataStable(string textData, Weight expectedWeight)
        {
        }

        /// <summary>
        /// Debug check that feeds textData through the stable or immediate byte-array parser. It
        /// compares the resulting value and units with expectedWeight, or requires no weight when
        /// expectedWeight is null, and throws on any mismatch. The data goes through the real parse
        /// path, so it also changes this instance's buffer, and the catch below receives any
        /// exception raised inside.
        /// </summary>
        [Conditional("DEBUG")]
        protected void TestData(string textData, Weight expectedWeight, bool isStableWeightCommand)
        {
            try
            {
                byte[] data = Encoding.ASCII.GetBytes(textData);
                Weight weight = null;
                Weight netWeight = null;
                Weight grossWeight = null;
                Weight tareWeight = null;

                if (isStableWeightCommand)
                {
                    weight = this.ParseStableWeight(data, data.Length, out netWeight, out grossWeight, out tareWeight);
                }
                else
                {
                    weight = this.ParseImmediateWeight(data, data.Length, out netWeight, out grossWeight, out tareWeight);
                }
                if (expectedWeight != null)
                {
                    if (weight.Value != expectedWeight.Value)
                        throw new Exception(string.Format("Incorrect weight value: {0} instead of {1}.",
                                                          weight.Value, expectedWeight.Value));
                    if (weight.Units != expectedWeight.Units)
                        throw new Exception(string.Format("Incorrect weight units: {0} instead of {1}.",
                                                          weight.Units.ToString(), expectedWeight.Units.ToString()));
                }
                else
                    if (weight != null)
                        throw new Exception(string.Format("Unexpected weight from data: {0}.", textData));
            }
            catch (Exception)
            {
            }
        }
        #region Response pattern

		/// <summary>
		/// Marked XmlIgnore, so a deserialized protocol has BuiltIn false until it is set; Clone
		/// does copy it.
		/// </summary>
		[XmlIgnore]
		public bool BuiltIn {
			get { return _builtIn; }
			set { _builtIn = value; }
		}
		
        [XmlElement("Name")]
        public string Name
        {
            get { return _name; }
            // Null is stored as an empty string, so Name and ToString never return null.
            set { _name = value ?? string.Empty; }
        }

        /// <summary>
        /// Serialized as an array of Byte elements, one per byte. Null means the scale has no such
        /// command.
        /// </summary>
        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("Byte", typeof(byte), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public byte[] StableWeightCommand
        {
            get { return _stableWeightCommand; }
            set { _stableWeightCommand = value; }
        }

        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("Byte", typeof(byte), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public byte[] ImmediateWeightCommand
        {
            get { return _immediateWeightCommand; }
            set { _immediateWeightCommand = value; }
        }

        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("Byte", typeof(byte), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public byte[] ZeroCommand
        {
            get { return _zeroCommand; }
            set { _zeroCommand = value; }
        }

        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("Byte", typeof(byte), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public byte[] TareCommand
        {
            get { return _tareCommand; }
            set { _tareCommand = value; }
        }

        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("Byte", typeof(byte), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public byte[] ClearTareWeightCommand
        {
            get { return _clearTareWeightCommand; }
            set { _clearTareWeightCommand = value; }
        }

        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("Byte", typeof(byte), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public byte[] GetTareWeightCommand
        {
            get { return _getTareWeightCommand; }
            set { _getTareWeightCommand = value; }
        }

        /// <summary>
        /// Plain strings carried unchanged through serialization and Clone; inside this class they
        /// are read only by Clone and the Has checks.
        /// </summary>
        [XmlElement("StableWeightResponsePattern")]
        public virtual string StableWeightResponsePattern
        {
            get { return _stableWeightResponsePattern; }
            set { _stableWeightResponsePattern = value; }
        }

        [XmlElement("ImmediateWeightResponsePattern")]
        public virtual string ImmediateWeightResponsePattern
        {
            get { return _immediateWeightResponsePattern; }
            set { _immediateWeightResponsePattern = value; }
        }

        [XmlElement("TareResponsePattern")]
        public virtual string TareResponsePattern
        {
            get { return _tareResponsePattern; }
            set { _tareResponsePattern = value; }
        }

        [XmlElement("GetTareWeightResponsePattern")]
        public virtual string GetTareWeightResponsePattern
        {
            get { return _getTareWeightResponsePattern; }
            set { _getTareWeightResponsePattern = value; }
        }

        [XmlElement("ClearTareWeightResponsePattern")]
        public virtual string ClearTareWeightResponsePattern
        {
            get { return _clearTareWeightResponsePattern; }
            set { _clearTareWeightResponsePattern = value; }
        }

        // Determines whether the command is defined
        [XmlIgnore]
        public bool HasStableWeightCommand { get { return StableWeightCommand != null; } }
        /// <summary>
        /// These flags only test for null, so an empty array or string still counts as defined;
        /// none of them is serialized.
        /// </summary>
        [XmlIgnore]
        public bool HasImmediateWeightCommand { get { return ImmediateWeightCommand != null; } }
        [XmlIgnore]
        public bool HasStableWeightResponsePattern { get { return StableWeightResponsePattern != null; } }
        [XmlIgnore]
        public bool HasImmediateWeightResponsePattern { get { return ImmediateWeightResponsePattern != null; } }
        [XmlIgnore]
        public bool HasTareCommand { get { return TareCommand != null; } }
        [XmlIgnore]
        public bool HasClearTareWeightCommand { get { return ClearTareWeightCommand != null; } }
        [XmlIgnore]
        public bool HasGetTareWeightCommand { get { return GetTareWeightCommand != null; } }

        #endregion

        /// <summary>
        /// Not serialized; it starts as FromScale through m_currentUnit and is copied by Clone.
        /// </summary>
        [XmlIgnore]
        public Weight.WeightUnits CurrentUnit
        {
            get { return m_currentUnit; }
            set { m_currentUnit = value; }
        }

        #region Event
        /// <summary>
        /// Occurs when data is parsed.
        /// </summary>
        public event EventHandler<DataParsedEventArgs> DataParsed;
        #endregion

        #region Static Methods

        /// <summary>
        /// Shared en-US number format with user overrides turned off, so the decimal separator is
        /// '.' whatever the machine's regional settings are.
        /// </summary>
        public static NumberFormatInfo USNumberFormatInfo = new CultureInfo("en-US", false).NumberFormat;
        #endregion

        // Fields
        private string _name = string.Empty;
        private byte[] _stableWeightCommand;
        private byte[] _immediateWeightCommand;
        private byte[] _zeroCommand;
        private byte[] _tareCommand;
        private byte[] _clearTareWeightCommand;
        private byte[] _getTareWeightCommand;
        private string _stableWeightResponsePattern;
        private string _immediateWeightResponsePattern;
        private string _tareResponsePattern;
        private string _getTareWeightResponsePattern;
        private string _clearTareWeightResponsePattern;
        private bool _builtIn;
        /// <summary>
        /// Text received but not yet consumed by a parse; shared by every parse call on this
        /// instance and trimmed by UpdateDataBuffer.
        /// </summary>
        private string m_data = string.Empty;
        private Weight.WeightUnits m_currentUnit = Weight.WeightUnits.FromScale;
    }
}
