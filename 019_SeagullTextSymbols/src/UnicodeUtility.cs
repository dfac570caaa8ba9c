using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Seagull.Text.Symbols
{
    /// <summary>
    /// Utilities routines for supporting unicode fonts.
    /// </summary>
    public static class UnicodeUtility
    {
        /// <summary>Dictionary mapping Unicode Block range to the Unicode Block Name.</summary>
        static Dictionary<string, FontRange> _unicodeBlocks = null;

        /// <summary>True if getuname.dll is erroneously not found.</summary>
        static bool _getunameNotFound = false;

        /// <summary>Dictionary mapping a Seagull font name to its character ranges.</summary>
        static Dictionary<string, List<FontRange>> _SeagullFontRanges = null;

        /// <summary>
        /// This structure represents a range of character codes.
        /// </summary>
        public struct FontRange
        {
            /// <summary>Initializes a new instance of the FontRange structure</summary>
            /// <param name="Low">Low end of range.</param>
            /// <param name="High">High end of range.</param>
            public FontRange(UInt16 Low, UInt16 High)
            {
                // No check is made that Low <= High. Callers must keep that order themselves.
                this.Low = Low;
                this.High = High;
            }

            /// <summary>Starting range of the font.</summary>
            public UInt16 Low;

            /// <summary>Ending range of the font.</summary>
            public UInt16 High;
        }

        #region Win32 Interop

        /// <summary>
        /// Win32 interop call. Gets the Unicode ranges supported by a font.
        /// </summary>
        /// <param name="hdc">Handle to the device context.</param>
        /// <param name="lpgs">Output buffer, or zero to query the required size.</param>
        /// <returns>Number of bytes of the range data.</returns>
        [DllImport("gdi32.dll")]
        public static extern uint GetFontUnicodeRanges(IntPtr hdc, IntPtr lpgs);

        /// <summary>
        /// Win32 interop call.
        /// </summary>
        /// <param name="hDC">Input hDC</param>
        /// <param name="hObject">Input hObject.</param>
        /// <returns>Returned hObject.</returns>
        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        /// <summary>
        /// Win32 interop call. Deletes a GDI object.
        /// </summary>
        /// <param name="hObject">Handle to the GDI object.</param>
        /// <returns>True on success.</returns>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Win32 interop call to GetUName.dll.
        /// </summary>
        /// <param name="dwCodePoint">Input Unicode code point.</param>
        /// <param name="lpBuffer">Output character description.</param>
        /// <returns>Return code.</returns> 
        [DllImport("getuname.dll", SetLastError = false)]
        public static extern int GetUName(int dwCodePoint, byte[] lpBuffer);
        #endregion Win32 Interop

        /// <summary>
        /// Adds a Unicode block to the dictionary
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="low">Starting unicode font block range.</param>
        /// <param name="high">Ending unicode font block range.</param>
        static void addBlock(string name, ushort low, ushort high)
        {
            // The default constructor leaves both bounds at zero before they are set here.
            FontRange block = new FontRange();
            block.Low = low;
            block.High = high;
            // Dictionary.Add throws on a duplicate key, so each block name may be added only once.
            _unicodeBlocks.Add(name, block);
        }

        /// <summary>Initialize dictionary.</summary>
        static void createUnicodeBlockDictionary()
        {
            _unicodeBlocks = new Dictionary<string, FontRange>();
            // Bounds are decimal code points and inclusive. Only the 16-bit Basic Multilingual
            // Plane is listed, because FontRange uses UInt16.
            addBlock("Basic Latin", 0, 127);
            addBlock("Latin-1 Supplement", 128, 255);
            addBlock("Latin Extended-A", 256, 383);
            addBlock("Latin Extended-B", 384, 591);
            addBlock("IPA Extensions", 592, 687);
            addBlock("Spacing Modifier Letters", 688, 767);
            addBlock("Combining Diacritical Marks", 768, 879);
            addBlock("Greek and Coptic", 880, 1023);
            addBlock("Cyrillic", 1024, 1279);
            addBlock("Cyrillic Supplement", 1280, 1327);
            addBlock("Armenian", 1328, 1423);
            addBlock("Hebrew", 1424, 1535);
            addBlock("Arabic", 1536, 1791);
            addBlock("Syriac", 1792, 1871);
            addBlock("Arabic Supplement", 1872, 1919);
            addBlock("Thaana", 1920, 1983);
            addBlock("NKo", 1984, 2047);
            addBlock("Samaritan", 2048, 2111);
            addBlock("Devanagari", 2304, 2431);
            addBlock("Bengali", 2432, 2559);
            addBlock("Gurmukhi", 2560, 2687);
            addBlock("Gujarati", 2688, 2815);
            addBlock("Oriya", 2816, 2943);
            addBlock("Tamil", 2944, 3071);
            addBlock("Telugu", 3072, 3199);
            addBlock("Kannada", 3200, 3327);
            addBlock("Malayalam", 3328, 3455);
            addBlock("Sinhala", 3456, 3583);
            addBlock("Thai", 3584, 3711);
            addBlock("Lao", 3712, 3839);
            addBlock("Tibetan", 3840, 4095);
            addBlock("Myanmar", 4096, 4255);
            addBlock("Georgian", 4256, 4351);
            addBlock("Hangul Jamo", 4352, 4607);
            addBlock("Ethiopic", 4608, 4991);
            addBlock("Ethiopic Supplement", 4992, 5023);
            addBlock("Cherokee", 5024, 5119);
            addBlock("Unified Canadian Aboriginal Syllabics", 5120, 5759);
            addBlock("Ogham", 5760, 5791);
            addBlock("Runic", 5792, 5887);
            addBlock("Tagalog", 5888, 5919);
            addBlock("Hanunoo", 5920, 5951);
            addBlock("Buhid", 5952, 5983);
            addBlock("Tagbanwa", 5984, 6015);
            addBlock("Khmer", 6016, 6143);
            addBlock("Mongolian", 6144, 6319);
            addBlock("Unified Canadian Aboriginal Syllabics Extended", 6320, 6399);
            addBlock("Limbu", 6400, 6479);
            addBlock("Tai Le", 6480, 6527);
            addBlock("New Tai Lue", 6528, 6623);
            addBlock("Khmer Symbols", 6624, 6655);
            addBlock("Buginese", 6656, 6687);
            addBlock("Tai Tham", 6688, 6831);
            addBlock("Balinese", 6912, 7039);
            addBlock("Sundanese", 7040, 7103);
            addBlock("Lepcha", 7168, 7247);
            addBlock("Ol Chiki", 7248, 7295);
            addBlock("Vedic Extensions", 7376, 7423);
            addBlock("Phonetic Extensions", 7424, 7551);
            addBlock("Phonetic Extensions Supplement", 7552, 7615);
            addBlock("Combining Diacritical Marks Supplement", 7616, 7679);
            addBlock("Latin Extended Additional", 7680, 7935);
            addBlock("Greek Extended", 7936, 8191);
            addBlock("General Punctuation", 8192, 8303);
            addBlock("Superscripts and Subscripts", 8304, 8351);
            addBlock("Currency Symbols", 8352, 8399);
            addBlock("Combining Diacritical Marks for Symbols", 8400, 8447);
            addBlock("Letterlike Symbols", 8448, 8527);
            addBlock("Number Forms", 8528, 8591);
            addBlock("Arrows", 8592, 8703);
            addBlock("Mathematical Operators", 8704, 8959);
            addBlock("Miscellaneous Technical", 8960, 9215);
            addBlock("Control Pictures", 9216, 9279);
            addBlock("Optical Character Recognition", 9280, 9311);
            addBlock("Enclosed Alphanumerics", 9312, 9471);
            addBlock("Box Drawing", 9472, 9599);
            addBlock("Block Elements", 9600, 9631);
            addBlock("Geometric Shapes", 9632, 9727);
            addBlock("Miscellaneous Symbols", 9728, 9983);
            addBlock("Dingbats", 9984, 10175);
            addBlock("Miscellaneous Mathematical Symbols-A", 10176, 10223);
            addBlock("Supplemental Arrows-A", 10224, 10239);
            addBlock("Braille Patterns", 10240, 10495);
            addBlock("Supplemental Arrows-B", 10496, 10623);
            addBlock("Miscellaneous Mathematical Symbols-B", 10624, 10751);
            addBlock("Supplemental Mathematical Operators", 10752, 11007);
            addBlock("Miscellaneous Symbols and Arrows", 11008, 11263);
            addBlock("Glagolitic", 11264, 11359);
            addBlock("Latin Extended-C", 11360, 11391);
            addBlock("Coptic", 11392, 11519);
            addBlock("Georgian Supplement", 11520, 11567);
            addBlock("Tifinagh", 11568, 11647);
            addBlock("Ethiopic Extended", 11648, 11743);
            addBlock("Cyrillic Extended-A", 11744, 11775);
            addBlock("Supplemental Punctuation", 11776, 11903);
            addBlock("CJK Radicals Supplement", 11904, 12031);
            addBlock("Kangxi Radicals", 12032, 12255);
            addBlock("Ideographic Description Characters", 12272, 12287);
            addBlock("CJK Symbols and Punctuation", 12288, 12351);
            addBlock("Hiragana", 12352, 12447);
            addBlock("Katakana", 12448, 12543);
            addBlock("Bopomofo", 12544, 12591);
            addBlock("Hangul Compatibility Jamo", 12592, 12687);
            addBlock("Kanbun", 12688, 12703);
            addBlock("Bopomofo Extended", 12704, 12735);
            addBlock("CJK Strokes", 12736, 12783);
            addBlock("Katakana Phonetic Extensions", 12784, 12799);
            addBlock("Enclosed CJK Letters and Months", 12800, 13055);
            addBlock("CJK Compatibility", 13056, 13311);
            addBlock("CJK Unified Ideographs Extension A", 13312, 19903);
            addBlock("Yijing Hexagram Symbols", 19904, 19967);
            addBlock("CJK Unified Ideographs", 19968, 40959);
            addBlock("Yi Syllables", 40960, 42127);
            addBlock("Yi Radicals", 42128, 42191);
            addBlock("Lisu", 42192, 42239);
            addBlock("Vai", 42240, 42559);
            addBlock("Cyrillic Extended-B", 42560, 42655);
            addBlock("Bamum", 42656, 42751);
            addBlock("Modifier Tone Letters", 42752, 42783);
            addBlock("Latin Extended-D", 42784, 43007);
            addBlock("Syloti Nagri", 43008, 43055);
            addBlock("Common Indic Number Forms", 43056, 43071);
            addBlock("Phags-pa", 43072, 43135);
            addBlock("Saurashtra", 43136, 43231);
            addBlock("Devanagari Extended", 43232, 43263);
            addBlock("Kayah Li", 43264, 43311);
            addBlock("Rejang", 43312, 43359);
            addBlock("Hangul Jamo Extended-A", 43360, 43391);
            addBlock("Javanese", 43392, 43487);
            addBlock("Cham", 43520, 43615);
            addBlock("Myanmar Extended-A", 43616, 43647);
            addBlock("Tai Viet", 43648, 43743);
            addBlock("Meetei Mayek", 43968, 44031);
            addBlock("Hangul Syllables", 44032, 55215);
            addBlock("Hangul Jamo Extended-B", 55216, 55295);
            // Surrogate blocks are listed, but ranges taken from fonts seldom start in them.
            addBlock("High Surrogates", 55296, 56191);
            addBlock("High Private Use Surrogates", 56192, 56319);
            addBlock("Low Surrogates", 56320, 57343);
            // Nothing is added between 57344 and 63743, so ranges starting there map to no block
            // name.
            addBlock("CJK Compatibility Ideographs", 63744, 64255);
            addBlock("Alphabetic Presentation Forms", 64256, 64335);
            addBlock("Arabic Presentation Forms-A", 64336, 65023);
            addBlock("Variation Selectors", 65024, 65039);
            addBlock("Vertical Forms", 65040, 65055);
            addBlock("Combining Half Marks", 65056, 65071);
            addBlock("CJK Compatibility Forms", 65072, 65103);
            addBlock("Small Form Variants", 65104, 65135);
            addBlock("Arabic Presentation Forms-B", 65136, 65279);
            addBlock("Halfwidth and Fullwidth Forms", 65280, 65519);
            addBlock("Specials", 65520, 65535);
        }

        /// <summary>Adds a new range to the list.</summary>
        /// <param name="name">Name of font.</param>
        /// <param name="rangeList">List of character ranges.</param>
        static void addSeagullRange(string name, List<FontRange> rangeList)
        {
            // Add throws if the same font name is registered twice.
            _SeagullFontRanges.Add(name, rangeList);
        }

        /// <summary>Creates the list of character ranges for all Seagull fonts.</summary>
        static void createSeagullFontRangeDictionary()
        {
            // Keys are matched against Font.Name exactly, with the default case-sensitive
            // comparer, so a face name must match character for character.
            _SeagullFontRanges = new Dictionary<string, List<FontRange>>();

            // Each list gives the inclusive character codes a fixed font draws. These lists are
            // used in place of asking GDI for that font.
            List<FontRange> ADRv10 = new List<FontRange>();
            ADRv10.Add(new FontRange(33, 110));
            addSeagullRange("Seagull: ADR v1.0", ADRv10);

            List<FontRange> ElectricalV10 = new List<FontRange>();
            ElectricalV10.Add(new FontRange(48, 55));
            ElectricalV10.Add(new FontRange(65, 66));
            ElectricalV10.Add(new FontRange(68, 77));
            ElectricalV10.Add(new FontRange(97, 99));
            addSeagullRange("Seagull: Electrical v1.0", ElectricalV10);

            List<FontRange> EmergencyV10 = new List<FontRange>();
            EmergencyV10.Add(new FontRange(33, 111));
            addSeagullRange("Seagull: Emergency v1.0", EmergencyV10);

            List<FontRange> HazardV10 = new List<FontRange>();
            HazardV10.Add(new FontRange(33, 55));
            HazardV10.Add(new FontRange(66, 80));
            HazardV10.Add(new FontRange(82, 85));
            HazardV10.Add(new FontRange(87, 103));
            HazardV10.Add(new FontRange(124, 126));
            addSeagullRange("Seagull: Hazard v1.0", HazardV10);

            List<FontRange> FontRangeLogosV10 = new List<FontRange>();
            FontRangeLogosV10.Add(new FontRange(48, 51));
            FontRangeLogosV10.Add(new FontRange(65, 93));
            FontRangeLogosV10.Add(new FontRange(97, 112));
            FontRangeLogosV10.Add(new FontRange(118, 122));
            FontRangeLogosV10.Add(new FontRange(124, 126));
            addSeagullRange("Seagull: Logos v1.0", FontRangeLogosV10);

            List<FontRange> FontRangePackagingV10 = new List<FontRange>();
            FontRangePackagingV10.Add(new FontRange(97, 112));
            addSeagullRange("Seagull: Packaging v1.0", FontRangePackagingV10);

            List<FontRange> FontRangePaintV10 = new List<FontRange>();
            FontRangePaintV10.Add(new FontRange(33, 101));
            addSeagullRange("Seagull: Paint v1.0", FontRangePaintV10);

            List<FontRange> FontRangeRecyclingV10 = new List<FontRange>();
            FontRangeRecyclingV10.Add(new FontRange(48, 102));
            addSeagullRange("Seagull: Recycling v1.0", FontRangeRecyclingV10);

            List<FontRange> FontRangeRiskV10 = new List<FontRange>();
            FontRangeRiskV10.Add(new FontRange(51, 117));
            addSeagullRange("Seagull: Risk Phrases v1.0", FontRangeRiskV10);

            List<FontRange> FontRangeTextileCareV10 = new List<FontRange>();
            FontRangeTextileCareV10.Add(new FontRange(33, 126));
            // This font also uses codes 161..164 above the ASCII range, so it has a second range.
            FontRangeTextileCareV10.Add(new FontRange(161, 164));
            addSeagullRange("Seagull: Textile Care v1.0", FontRangeTextileCareV10);

            List<FontRange> FontRangeWarningV10 = new List<FontRange>();
            FontRangeWarningV10.Add(new FontRange(33, 108));
            addSeagullRange("Seagull: Warning v1.0", FontRangeWarningV10);
        }

        /// <summary>Gets the Unicode ranges supported by a font.</summary>
        /// <param name="font">The font to examine.</param>
        /// <returns>A list of FontRanges.</returns>
        public static List<FontRange> GetUnicodeRangesForFont(Font font)
        {
            // Fonts in the fixed table take their hard-coded ranges, and GDI is not asked. Any
            // other name comes back as null, or as an empty list when the name is empty. Either
            // way it falls through to the GDI query.
            List<FontRange> rangeList = GetSeagullFontRangeByName(font.Name);
            if ((rangeList == null) || (rangeList.Count == 0))
            {
                // If the GDI query throws part way, the empty catch swallows it. The ranges read
                // before the failure are still returned, and so is an empty list if nothing was
                // read.
                rangeList = new List<FontRange>();

                // Get the character mapping for the font.
                using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
                {
                    IntPtr hDC = IntPtr.Zero;
                    IntPtr hFont = IntPtr.Zero;
                    IntPtr hFontTemp = IntPtr.Zero;
                    IntPtr bufferSize = IntPtr.Zero;
                    try
                    {
                        // GetHdc locks the Graphics object until ReleaseHdc runs in the finally
                        // block.
                        hDC = graphics.GetHdc();
                        hFontTemp = font.ToHfont();
                        // SelectObject returns the font that was selected before. It is kept in
                        // hFont so the finally block can put it back.
                        hFont = SelectObject(hDC, hFontTemp);

                        // The first call, with a zero buffer, only reports the byte size GLYPHSET
                        // needs. The second call fills a buffer of exactly that size.
                        uint size = GetFontUnicodeRanges(hDC, IntPtr.Zero);
                        // AllocHGlobal throws on a size of zero or less. Any exception here is
                        // caught below and leaves the list empty.
                        bufferSize = Marshal.AllocHGlobal((int)size);
                        GetFontUnicodeRanges(hDC, bufferSize);

                        // The buffer is a GLYPHSET: three 4-byte fields, then cRanges at offset
                        // 12, then 4-byte WCRANGE entries from offset 16. Each entry is a 2-byte
                        // wcLow followed by a 2-byte cGlyphs, which is why the reads use 16 + i*4
                        // and 18 + i*4.
                        int count2 = Marshal.ReadInt32(bufferSize, 12);
                        for (int i = 0; i < count2; ++i)
                        {
                            FontRange range = new FontRange();
                            // ReadInt16 is signed, and the cast back to UInt16 keeps the raw bits,
                            // so codes above 32767 keep their value.
                            range.Low = (UInt16)Marshal.ReadInt16(bufferSize, 16 + (i * 4));
                            // Each WCRANGE holds a start code and a glyph count, so the inclusive
                            // end is start + count - 1. For example, start 32 with 95 glyphs gives
                            // 32..126.
                            range.High = (UInt16)(range.Low + Marshal.ReadInt16(bufferSize, 18 + (i * 4)) - 1);
                            rangeList.Add(range);
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // Restore the font and clean up.
                        if (hFont != IntPtr.Zero)
                        {
                            // The original font must be back in the device context before the HDC
                            // is handed back to Graphics.
                            SelectObject(hDC, hFont);
                            DeleteObject(hFontTemp);
                        }
                        if (bufferSize != IntPtr.Zero)
                        {
                            Marshal.FreeHGlobal(bufferSize);
                        }
                        // ReleaseHdc must pair with the GetHdc above. Until it runs, the Graphics
                        // object cannot be drawn with.
                        if (hDC != IntPtr.Zero)
                        {
                            graphics.ReleaseHdc(hDC);
                        }
                    }
                }
            }

            return rangeList;
        }

        /// <summary>Gets the Unicode character description.</summary>
        /// <param name="c">Unicode character.</param>
        /// <returns>The character's description.</returns>
        public static string GetUnicodeCharacterName(int c)
        {
            // The 512-byte buffer holds 256 UTF-16 characters. Unused bytes stay zero, so the
            // decoded string keeps trailing '\0' characters. The return code of GetUName is not
            // checked. If GetUName writes nothing, the result is a string of 256 '\0' characters
            // rather than an empty string.
            try
            {
                // After the first DllNotFoundException this flag stays set for the life of the
                // process. getuname.dll is then never tried again and every call returns an empty
                // string.
                if (!_getunameNotFound)
                {
                    // Initialize a 256 character array. Unicode character names never exceed 88
                    // characters.
                    byte[] descCharArray = new byte[512];

                    // Call GetUName. This returns a string of a length not known in advance.
                    GetUName(c, descCharArray);

                    // Convert to a C# string.
                    return new string(Encoding.Unicode.GetChars(descCharArray));
                }
            }
            catch (DllNotFoundException)
            {
                // Only a missing DLL disables later calls. Any other exception just returns an
                // empty string for this one character.
                _getunameNotFound = true;
            }
            catch
            {
            }

            // This value is returned when the DLL is missing or the call fails.
            return String.Empty;
        }

        /// <summary>Gets the Unicode range by Unicode block name.</summary>
        /// <param name="name">The block name.</param>
        /// <returns>The FontRange</returns>
        public static FontRange GetUnicodeBlockRangeByName(string name)
        {
            // A null or empty name never builds the dictionary and returns 0..0.
            FontRange range = new FontRange();
            if (!String.IsNullOrEmpty(name))
            {
                if (_unicodeBlocks == null)
                {
                    createUnicodeBlockDictionary();
                }

                // On a miss TryGetValue already leaves the default 0..0, and the assignments below
                // repeat it. Callers see 0..0 for an unknown name. No block in the table has that
                // exact range, because Basic Latin is 0..127.
                if (!_unicodeBlocks.TryGetValue(name, out range))
                {
                    range.High = 0;
                    range.Low = 0;
                }
            }

            return range;
        }

        /// <summary>Gets the FontRange by using the font's name.</summary>
        /// <param name="name">The font name.</param>
        /// <returns>The FontRange</returns>
        public static List<FontRange> GetSeagullFontRangeByName(string name)
        {
            List<FontRange> rangeList = new List<FontRange>();
            if (!String.IsNullOrEmpty(name))
            {
                // The fixed font table is built only once, on the first lookup with a non-empty
                // name.
                if (_SeagullFontRanges == null)
                {
                    createSeagullFontRangeDictionary();
                }

                // TryGetValue sets rangeList to null on a miss, replacing the empty list. An
                // unknown name therefore returns null, while a null or empty name returns an empty
                // list.
                _SeagullFontRanges.TryGetValue(name, out rangeList);
            }

            return rangeList;
        }


        /// <summary>
        /// Maps a range into the name of the Unicode block containing its start.
        /// </summary>
        /// <param name="range">The Unicode range.</param>
        /// <returns>The corresponding Unicode sub-range name.</returns>
        public static string MapUnicodeRangeToBlockName(UnicodeUtility.FontRange range)
        {
            // The block table is built on first use by either this method or
            // GetUnicodeBlockRangeByName. Both rely on the same null check.
            if (_unicodeBlocks == null)
            {
                createUnicodeBlockDictionary();
            }

            // Find the Unicode block that contains the specified Unicode range.
            string blockName = String.Empty;
            FontRange thisBlock;
            // A block name is returned only when some block contains range.Low. Otherwise
            // blockName stays empty.
            foreach (String blockKeyName in _unicodeBlocks.Keys)
            {
                // Reading by key inside the loop gives a copy of the struct, so the stored blocks
                // are never changed.
                thisBlock = _unicodeBlocks[blockKeyName];
                // Only the range start is tested, so a range that spans several blocks is named
                // after the block holding its first code. Blocks in the table do not overlap, so
                // at most one block can match and enumeration order does not change the result.
                if ((range.Low >= thisBlock.Low) && (range.Low <= thisBlock.High))
                {
                    blockName = blockKeyName;
                    break;
                }
            }

            // A start that falls in a gap of the table gives an empty string. Gaps include
            // 2112..2303 and the private use area 57344..63743.
            return blockName;
        }

        /// <summary>
        /// Returns true if the character set is symbol (Wingdings, Webdings, etc)
        /// </summary>
        /// <param name="font">Font to check.</param>
        /// <returns>True if the font is a symbol font</returns>
        public static bool IsSymbolFont(Font font)
        {
            LOGFONT logFont = new LOGFONT();
            // ToLogFont fills the object it is given. LOGFONT is declared as a class with
            // sequential layout so it marshals by reference in the Win32 field order. Adding,
            // removing or reordering fields would break that match.
            font.ToLogFont(logFont);
            // The value 2 is SYMBOL_CHARSET in Win32. Only fonts that report that character set
            // count as symbol fonts.
            return (logFont.lfCharSet == 2);
        }

        /// <summary>
        /// Local copy of the Win32 LOGFONT structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        class LOGFONT
        {
            /// <summary>Value to indicate scale of font</summary>
            public int lfHeight;

            /// <summary>Value to indicate scale of font</summary>
            public int lfWidth;

            /// <summary>Value to indicate font escapement</summary>
            public int lfEscapement;

            /// <summary>Value to indicate orientation of font</summary>
            public int lfOrientation;

            /// <summary>Value to indicate weight of font.</summary>
            public int lfWeight;

            /// <summary>Value to indicate italic style of font.</summary>
            public byte lfItalic;

            /// <summary>Value to indicate presence of underline</summary>
            public byte lfUnderline;

            /// <summary>Value to indicate presence of strikout</summary>
            public byte lfStrikeOut;

            /// <summary>Value to indicate character set of font.</summary>
            public byte lfCharSet;

            /// <summary>Value to indicate output precision of font.</summary>
            public byte lfOutPrecision;

            /// <summary>Value to indicate clipping precision of font.</summary>
            public byte lfClipPrecision;

            /// <summary>Value to indicate quality of font.</summary>
            public byte lfQuality;

            /// <summary>Value to indicate pitch and family of font.</summary>
            public byte lfPitchAndFamily;

            /// <summary>String to indicate name of font.</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] //LF_FACESIZE=32
            public string lfFaceName;
        };
    }
}
