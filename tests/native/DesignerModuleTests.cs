/*
 * Calls the designer module's exported helpers with managed buffers laid out like the native
 * structs, and checks the values they read and write. These cover SYSTEMTIME and DECIMAL
 * conversion, round trips of number, currency, fraction and percentage formats, printer type
 * lookups from a settings file, the shared hasher, GUID comparison, and scale lookup through a
 * scales depot file.
 */
extern alias designer;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using designer::BarTender.Managed.DataTypes;
using Seagull.Scales;
using Seagull.Scales.Configuration;
using Xunit;
using Module1 = designer::Module1;
using Hasher = designer::Hasher;
using ScaleSupport = designer::ScaleSupport;
using _SYSTEMTIME = designer::_SYSTEMTIME;
using _GUID = designer::_GUID;
using SDecimal = designer::SDecimal;
using NumberFormatData = designer::NumberFormatData;
using CurrencyFormatData = designer::CurrencyFormatData;
using FractionFormatData = designer::FractionFormatData;
using PercentageFormatData = designer::PercentageFormatData;

namespace Seagull.Tests.Native
{
    /// <summary>
    /// The designer module's helpers, handed buffers laid out as the native structs.
    /// </summary>
    public unsafe class DesignerModuleTests
    {
        [Fact]
        public void ToDateTimeReadsSystemTime()
        {
            // SYSTEMTIME order: year, month, day of week, day, hour, minute, second, milliseconds.
            // The day of week (3) does not appear in the expected date.
            ushort[] st = { 2024, 2, 3, 29, 13, 45, 59, 250 };
            fixed (ushort* p = st)
            {
                Assert.Equal(new DateTime(2024, 2, 29, 13, 45, 59, 250), Module1.ToDateTime((_SYSTEMTIME*)p));
                // With month 0 the date is invalid, and the conversion returns DateTime.MinValue
                // instead of throwing.
                st[1] = 0;
                Assert.Equal(DateTime.MinValue, Module1.ToDateTime((_SYSTEMTIME*)p));
            }
        }

        [Fact]
        public void ToDecimalReadsDecimalLayout()
        {
            // tagDEC: reserved(2) scale(1) sign(1) Hi32 Lo32 Mid32.
            byte[] dec = new byte[16];
            // Scale 2, the sign byte 0x80 marks a negative value, and Lo32 at offset 8 holds
            // 12345, so the value is -12345 / 100 = -123.45.
            dec[2] = 2;
            dec[3] = 0x80;
            BitConverter.GetBytes(12345).CopyTo(dec, 8);
            fixed (byte* p = dec)
            {
                Assert.Equal(-123.45m, Module1.ToDecimal((SDecimal*)p));
                // Clearing the sign and writing 1 into Hi32 at offset 4 gives (2^64 + 12345) /
                // 100, which is the expected decimal built from lo 12345, mid 0 and hi 1.
                dec[3] = 0;
                BitConverter.GetBytes(1).CopyTo(dec, 4);
                Assert.Equal(new decimal(12345, 0, 1, false, 2), Module1.ToDecimal((SDecimal*)p));
            }
        }

        [Fact]
        public void NumberFormatRoundTripsThroughNativeData()
        {
            // The 64 zeroed bytes give room for the native data.
            int[] data = new int[16];
            NumericTypeFormatterSettings written = new NumericTypeFormatterSettings
            {
                CultureID = 1031, GroupSeparator = true, LeadingZero = true, Lowercase = true, HexLength = 4,
                NegativePattern = 2, NativeDigits = true, DecimalPlaces = 3, Precision = NumericPrecisionType.Fixed,
            };
            fixed (int* p = data)
            {
                // Writing and then reading back must keep every setting; the read also sets Type
                // to NUMBER.
                Module1.WriteNumberFormat((NumberFormatData*)p, written);
                NumericTypeFormatterSettings read = new NumericTypeFormatterSettings();
                Module1.ReadNumberFormat(read, (NumberFormatData*)p);
                Assert.Equal(NumericType.NUMBER, read.Type);
                Assert.Equal(1031, read.CultureID);
                Assert.True(read.GroupSeparator && read.LeadingZero && read.Lowercase && read.NativeDigits);
                Assert.Equal(4, read.HexLength);
                Assert.Equal(2, read.NegativePattern);
                Assert.Equal(3, read.DecimalPlaces);
                Assert.Equal(NumericPrecisionType.Fixed, read.Precision);

                // Null settings or null data leave both sides untouched.
                Module1.ReadNumberFormat(null, (NumberFormatData*)p);
                NumericTypeFormatterSettings untouched = new NumericTypeFormatterSettings { CultureID = 7 };
                Module1.ReadNumberFormat(untouched, null);
                Assert.Equal(7, untouched.CultureID);
            }
        }

        [Fact]
        public void CurrencyFractionAndPercentageFormats()
        {
            int[] data = new int[16];
            fixed (int* p = data)
            {
                // After the read, Type is CURRENCY and the pattern and culture come back
                // unchanged.
                Module1.WriteCurrencyFormat((CurrencyFormatData*)p, new NumericTypeFormatterSettings { CultureID = 2057, PositivePattern = 3, DecimalPlaces = 2 });
                NumericTypeFormatterSettings currency = new NumericTypeFormatterSettings();
                Module1.ReadCurrencyFormat(currency, (CurrencyFormatData*)p);
                Assert.Equal(NumericType.CURRENCY, currency.Type);
                Assert.Equal(3, currency.PositivePattern);
                Assert.Equal(2057, currency.CultureID);

                // The buffer is zeroed between formats so that values from the previous layout
                // cannot show up in the next one.
                Array.Clear(data, 0, data.Length);
                Module1.WriteFractionFormat((FractionFormatData*)p, new NumericTypeFormatterSettings { FractionPrecision = FractionPrecisionType.Eighths, ImproperFractionType = ImproperFractionType.Mixed, SubstituteCompositeCharacters = true });
                NumericTypeFormatterSettings fraction = new NumericTypeFormatterSettings();
                Module1.ReadFractionFormat(fraction, (FractionFormatData*)p);
                Assert.Equal(NumericType.FRACTION, fraction.Type);
                Assert.Equal(FractionPrecisionType.Eighths, fraction.FractionPrecision);
                Assert.Equal(ImproperFractionType.Mixed, fraction.ImproperFractionType);
                Assert.True(fraction.SubstituteCompositeCharacters);

                // Only the default precision sets the percentage's default-precision flag.
                Array.Clear(data, 0, data.Length);
                Module1.WritePercentageFormat((PercentageFormatData*)p, new NumericTypeFormatterSettings { Precision = NumericPrecisionType.Default });
                // data[7] is the int at byte offset 28 of the percentage data; it is 1 for Default
                // precision and 0 for Fixed.
                Assert.Equal(1, data[7]);
                Module1.WritePercentageFormat((PercentageFormatData*)p, new NumericTypeFormatterSettings { Precision = NumericPrecisionType.Fixed });
                Assert.Equal(0, data[7]);
            }
        }

        [Fact]
        public void PrinterCapabilitiesComeFromSettingsFile()
        {
            // The settings file defines two printers: TX200 is thermal and copy-incapable, and
            // Office is a page printer.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<Printers><Printer Model=\"TX200\" Type=\"Thermal\" CopyIncapable=\"true\"/><Printer Model=\"Office\" Type=\"Page\"/></Printers>");
            fixed (char* db = "", settings = file, printer = "Office", model = "TX200", unknown = "Other")
            {
                Module1.InitializeBartenderData(db, settings);
                // Given printer "Office" and model "TX200", the answers come from the TX200 entry:
                // thermal and copy-incapable, but not a page printer.
                Assert.True(Module1.IsThermalPrinter(printer, model));
                Assert.True(Module1.IsCopyIncapablePrinter(printer, model));
                Assert.False(Module1.IsPagePrinter(printer, model));
                // An unknown model falls back to the printer name.
                Assert.True(Module1.IsPagePrinter(printer, unknown));
                // When neither the printer nor the model is listed, the lookup answers false.
                Assert.False(Module1.IsRollPrinter(unknown, unknown));
            }
            File.Delete(file);
        }

        [Fact]
        public void HasherIsOneSharedSha1()
        {
            Assert.Same(Hasher.Instance, Hasher.Instance);
            // BitConverter writes the digest as uppercase hex pairs joined by dashes, which is the
            // form of the expected string.
            string hash = BitConverter.ToString(Hasher.Instance.ComputeHash(Encoding.ASCII.GetBytes("abc")));
            Assert.Equal("A9-99-3E-36-47-06-81-6A-BA-3E-25-71-78-50-C2-6C-9C-D0-D8-9D", hash);
        }

        [Fact]
        public void IsEqualGuidComparesAllBytes()
        {
            // Guid is a struct, so b is a separate copy; the helper returns 1 for equal and 0 for
            // unequal.
            Guid a = Guid.NewGuid(), b = a;
            Assert.Equal(1, Module1.IsEqualGUID((_GUID*)&a, (_GUID*)&b));
            byte[] bytes = a.ToByteArray();
            // Flipping the lowest bit of the last byte checks that the comparison reaches the
            // final byte.
            bytes[15] ^= 1;
            Guid c = new Guid(bytes);
            Assert.Equal(0, Module1.IsEqualGUID((_GUID*)&a, (_GUID*)&c));
        }

        [Fact]
        public void ScaleSupportFindsScaleInDepot()
        {
            // Each run uses a unique temp folder. Instance is cleared after FileName changes, and
            // the next read of Instance gives the depot that the rest of the test uses.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "native-scales-" + Guid.NewGuid().ToString("N"))).FullName;
            ScaleModelsDepot.FileName = Path.Combine(dir, "models.xml");
            ScaleModelsDepot.Instance = null;
            ScaleModelsDepot models = ScaleModelsDepot.Instance;
            ScaleModel model = new ScaleModel { Name = "Bench" };
            models.ModelsMap[model.Name] = model;
            // The test takes the first known protocol; First throws if the depot has none.
            string protocol = models.ScaleProtocolsMap.Keys.First();
            ScalesDepot depot = new ScalesDepot();
            depot.Scales.Add(new ScaleDefinition { ScaleName = "Dock", ScaleModel = model.Name, ProtocolName = protocol });
            string file = Path.Combine(dir, "scales.xml");
            ScalesDepot.Save(file, depot);
            fixed (char* f = file)
                ScaleSupport.SetScalesDepotFileLocation(f);

            ScaleDefinition definition = null;
            ScaleModel foundModel = null;
            IScale scale = null;
            // The lookup for "dock" finds the scale saved as "Dock", and the scale it returns is
            // the same protocol object held in the depot's map.
            Assert.True(ScaleSupport.GetScaleProperties("dock", ref definition, ref foundModel, ref scale));
            Assert.Equal("Dock", definition.ScaleName);
            Assert.Equal(model.Name, foundModel.Name);
            Assert.Same(models.ScaleProtocolsMap[protocol], scale);
            Assert.False(ScaleSupport.GetScaleProperties("Missing", ref definition, ref foundModel, ref scale));

            ScaleSettings settings = new ScaleSettings();
            // With a single scale defined, the default name becomes "Dock".
            ScaleSupport.SetDefaultScaleName(settings);
            Assert.Equal("Dock", settings.ScaleName);
            // The folder is deleted recursively, including both XML files.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void HasInputControlsFollowsAppearanceButtons()
        {
            ScaleSettings settings = new ScaleSettings();
            // Default settings show input controls. Turning off the capture, tare and clear-tare
            // buttons removes them, and an empty string also gives false.
            fixed (char* xml = settings.Serialize())
                Assert.True(ScaleSupport.HasInputControls(xml));
            settings.ScaleAppearanceSettings.ShowCaptureButton = settings.ScaleAppearanceSettings.ShowTareButton = settings.ScaleAppearanceSettings.ShowClearTareWeightButton = false;
            fixed (char* xml = settings.Serialize())
                Assert.False(ScaleSupport.HasInputControls(xml));
            fixed (char* empty = "")
                Assert.False(ScaleSupport.HasInputControls(empty));
        }
    }
}
