/*
 * Runs scale protocols end to end against a simulated scale and also checks their reply parsing on
 * its own. The TCP tests start a ScaleSimulator and subscribe a BlockingCollection to
 * ScaleCommunicator.WeightUpdated before calling StartConnection. They then change the simulated
 * gross, stability and tare, and wait for a matching update each time. StopConnection runs in
 * finally, so the connection ends before the simulator is disposed. The serial test builds a
 * preload library, joins two pseudo-terminals with socat and checks the console output of
 * ScaleExample.exe under Mono. ProtocolParsingTests hands ASCII replies straight to the IScale
 * parse methods and exercises Weight arithmetic.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Seagull.Framework.Weights;
using Seagull.Scales;
using ScaleStandIn;
using Xunit;

namespace Seagull.Tests.Scales
{
    public class ScaleCommunicatorTests
    {
        /// <summary>
        /// Maps a theory's protocol name to a fresh IScale. Any name other than "nci" or "ohaus",
        /// such as "generic", gets Program.GenericStandInProtocol().
        /// </summary>
        internal static IScale Protocol(string name)
        {
            switch (name)
            {
                case "nci": return new NCI();
                case "ohaus": return new OhausAdventurer();
                default: return Program.GenericStandInProtocol();
            }
        }

        /// <summary>
        /// Points the communicator at the loopback address on the port the simulator reports. Only
        /// PortSettings is set on the definition.
        /// </summary>
        internal static ScaleDefinition TcpDefinition(int port)
        {
            ScaleDefinition definition = new ScaleDefinition();
            definition.PortSettings = new TcpPortSettings { HostNameOrIpAddress = "127.0.0.1", PortNumber = port };
            return definition;
        }

        /// <summary>
        /// Takes updates until one satisfies match and discards the rest, all against one 10 s
        /// deadline. Each TryTake waits only for the time left, clamped at zero. For example, with
        /// 3 s left it blocks at most 3 s. Once the deadline has passed and the queue is empty, the
        /// zero wait returns false at once and the TimeoutException follows.
        /// </summary>
        private static WeightUpdatedEvendArgs WaitFor(BlockingCollection<WeightUpdatedEvendArgs> updates, Func<WeightUpdatedEvendArgs, bool> match)
        {
            WeightUpdatedEvendArgs update;
            DateTime end = DateTime.Now.AddSeconds(10);
            while (updates.TryTake(out update, end - DateTime.Now > TimeSpan.Zero ? end - DateTime.Now : TimeSpan.Zero))
            {
                if (match(update))
                    return update;
            }
            throw new TimeoutException("no matching weight");
        }

        private static bool Is(Weight weight, double value)
        {
            // Needs a non-null weight in kilograms within 0.001 of value, so a reading in pounds
            // with the right number still fails.
            return weight != null && Math.Abs(weight.Value - value) < 0.001 && weight.Units == Weight.WeightUnits.Kilograms;
        }

        /// <summary>
        /// The weight sequence is the same for every protocol; only the TareMethod returned by
        /// StartConnection differs. nci and ohaus report Simulate, and the generic protocol reports
        /// UseScale.
        /// </summary>
        [Theory]
        [InlineData("nci", TareMethod.Simulate)]
        [InlineData("ohaus", TareMethod.Simulate)]
        [InlineData("generic", TareMethod.UseScale)]
        public void ReadsStableAndMovingWeightsAndTaresOverTcp(string protocol, TareMethod expectedTareMethod)
        {
            using (ScaleSimulator scale = new ScaleSimulator(protocol))
            {
                scale.Start(0);
                scale.Gross = 12.5;
                BlockingCollection<WeightUpdatedEvendArgs> updates = new BlockingCollection<WeightUpdatedEvendArgs>();
                ScaleCommunicator communicator = new ScaleCommunicator();
                // The handler is attached before StartConnection, so the first published weight is
                // already queued.
                communicator.WeightUpdated += (s, e) => updates.Add(e);
                Assert.Equal(expectedTareMethod, communicator.StartConnection(Protocol(protocol), TcpDefinition(scale.Port), false));
                try
                {
                    // Each step waits for the effect of the change before it. Earlier, stale
                    // updates are skipped by WaitFor instead of failing the test.
                    WaitFor(updates, u => Is(u.Weight, 12.5) && u.Stable);
                    scale.Stable = false;
                    WaitFor(updates, u => u.Weight != null && !u.Stable);
                    scale.Gross = 20;
                    scale.Stable = true;
                    WaitFor(updates, u => Is(u.Weight, 20) && u.Stable);
                    communicator.Tare();
                    // After Tare with 20 kg on the scale, the published net drops to 0 and the
                    // tare reads 20.
                    WaitFor(updates, u => Is(u.Weight, 0) && Is(u.TareWeight, 20));
                    scale.Gross = 25;
                    // Net follows gross minus tare: 25 - 20 = 5 kg, with the tare still at 20.
                    WaitFor(updates, u => Is(u.Weight, 5) && Is(u.TareWeight, 20));
                }
                finally
                {
                    // Runs even when a wait times out, so the communicator stops before the using
                    // block disposes the simulator.
                    communicator.StopConnection();
                }
            }
        }

        [Fact]
        public void SilentScalePublishesNoWeight()
        {
            // An Ohaus poll gets no answer from an NCI scale: the watchdog reports a null weight.
            using (ScaleSimulator scale = new ScaleSimulator("nci"))
            {
                scale.Start(0);
                BlockingCollection<WeightUpdatedEvendArgs> updates = new BlockingCollection<WeightUpdatedEvendArgs>();
                ScaleCommunicator communicator = new ScaleCommunicator();
                communicator.WeightUpdated += (s, e) => updates.Add(e);
                communicator.StartConnection(new OhausAdventurer(), TcpDefinition(scale.Port), false);
                try
                {
                    // The first update of any kind is taken, because the watchdog's empty report
                    // is the only update expected here.
                    WeightUpdatedEvendArgs update = WaitFor(updates, u => true);
                    Assert.Null(update.Weight);
                    Assert.False(update.Stable);
                }
                finally
                {
                    communicator.StopConnection();
                }
            }
        }

        [Fact]
        public void ReadsWeightsOverSerialPortPair()
        {
            // Mono's SerialPort sets modem lines, which a pseudo-terminal lacks; the shim lets that pass.
            string dir = Path.Combine(Path.GetTempPath(), "scales-serial-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string here = AppDomain.CurrentDomain.BaseDirectory;
            string shim = Path.Combine(dir, "ptyshim.so");
            // Compiles ptyshim.c, found under scales beside the test binaries, into a shared
            // library in the temporary folder. gcc has 30 s and must exit with code 0.
            Run("gcc", string.Format("-shared -fPIC -o \"{0}\" \"{1}\" -ldl", shim, Path.Combine(here, "scales", "ptyshim.c")), null, 30000);
            // socat creates two raw, non-echoing pseudo-terminals joined to each other and exposes
            // them as links a and b in the temporary folder. It keeps running until it is killed
            // in finally.
            Process socat = Process.Start(new ProcessStartInfo("socat",
                string.Format("pty,raw,echo=0,link={0}/a pty,raw,echo=0,link={0}/b", dir)) { UseShellExecute = false });
            try
            {
                // Polls up to 50 times at 100 ms, about 5 s, for link b to appear. If it never
                // appears, the run goes ahead anyway.
                for (int i = 0; i < 50 && !File.Exists(dir + "/b"); i++)
                    Thread.Sleep(100);
                // ScaleExample.exe is given the serial mode and both link paths. It runs under
                // Mono with the shim preloaded, for at most 60 s.
                string output = Run("mono", string.Format("\"{0}\" serial {1}/a {1}/b", Path.Combine(here, "ScaleExample.exe"), dir), shim, 60000);
                // The expected lines mirror the TCP test: 12.50 kg stable before the tare, then
                // 5.00 kg net over a 20.00 kg tare.
                Assert.Contains("Ohaus (serial): 12.50 kg, tare 0.00 kg, stable", output);
                Assert.Contains("Ohaus (serial): 5.00 kg, tare 20.00 kg", output);
            }
            finally
            {
                // socat is killed before the folder holding the pseudo-terminal links is deleted.
                socat.Kill();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Starts a process with both output streams redirected, setting LD_PRELOAD when one is
        /// given. It returns stdout followed by stderr. The test fails if the process does not exit
        /// within timeout milliseconds or exits non-zero, and the output becomes the failure
        /// message.
        /// </summary>
        private static string Run(string file, string arguments, string preload, int timeout)
        {
            ProcessStartInfo start = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            if (preload != null)
                start.EnvironmentVariables["LD_PRELOAD"] = preload;
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                Assert.True(process.WaitForExit(timeout), file + " timed out");
                Assert.True(process.ExitCode == 0, output);
                return output;
            }
        }
    }

    /// <summary>
    /// Checks reply parsing with no connection by handing byte arrays straight to a protocol, and
    /// also checks Weight conversion and display.
    /// </summary>
    public class ProtocolParsingTests
    {
        /// <summary>
        /// Encodes the reply as ASCII and passes its full length. stable selects ParseStableWeight
        /// over ParseImmediateWeight. The net, gross and tare outputs are dropped, and only the
        /// returned weight is checked.
        /// </summary>
        private static Weight Parse(IScale protocol, string reply, bool stable = false)
        {
            byte[] data = Encoding.ASCII.GetBytes(reply);
            Weight net, gross, tare;
            return stable ? protocol.ParseStableWeight(data, data.Length, out net, out gross, out tare)
                          : protocol.ParseImmediateWeight(data, data.Length, out net, out gross, out tare);
        }

        [Fact]
        public void UnitsMustComeFromExactlyOneSide()
        {
            OhausAdventurer ohaus = new OhausAdventurer();
            // With no CurrentUnit, the unit comes from the reply, so 1.50lb parses. Once
            // CurrentUnit is also set, a reply that carries its own unit gives null.
            Assert.Equal(1.5, Parse(ohaus, "1.50lb\r\n").Value);
            ohaus.CurrentUnit = Weight.WeightUnits.Kilograms;
            Assert.Null(Parse(ohaus, "1.50lb\r\n"));

            Generic generic = new Generic("no units");
            generic.ImmediateWeightResponsePattern = @"(?<Sign>-)?(?<Weight>\d+\.\d+)\r\n";
            // The pattern has no unit group and no CurrentUnit is set, so no unit is known and the
            // result is null.
            Assert.Null(Parse(generic, "3.00\r\n"));
            generic.CurrentUnit = Weight.WeightUnits.Grams;
            // CurrentUnit supplies grams, and the Sign group matching - makes the value -3.0.
            Weight weight = Parse(generic, "-3.00\r\n");
            Assert.Equal(-3.0, weight.Value);
            Assert.Equal(Weight.WeightUnits.Grams, weight.Units);
        }

        [Fact]
        public void ErrorFramesGiveNoWeightAndTheLastFrameWins()
        {
            // A reading made of ^ characters, and ES in answer to a stable poll, are error frames
            // that give null.
            Assert.Null(Parse(new NCI(), "\n^^^^^^\r\n00\r\x03"));
            Assert.Null(Parse(new OhausAdventurer(), "ES\r\n", true));
            NCI nci = new NCI();
            // Two complete frames arrive in one buffer: the later 7.00 is returned, not the first
            // 6.00.
            Assert.Equal(7.0, Parse(nci, "\n6.00kg\r\n00\r\x03\n7.00kg\r\n00\r\x03").Value);
            // A reply split across reads is completed from the kept buffer.
            Assert.Null(Parse(nci, "\n8.2"));
            // The same nci instance is reused, so the 8.2 held from the previous call joins 5 g to
            // make 8.25.
            Assert.Equal(8.25, Parse(nci, "5 g\r\n00\r\x03").Value);
        }

        [Fact]
        public void PoundsAndOuncesAddUpToOunces()
        {
            Generic generic = new Generic("lb/oz");
            generic.ImmediateWeightResponsePattern = @"(?<PoundValue>\d+) lb (?<OunceValue>\d+(?:\.\d+)?) oz\r\n";
            // 2 lb 3.5 oz becomes 2 × 16 + 3.5 = 35.5, reported in ounces.
            Weight weight = Parse(generic, "2 lb 3.5 oz\r\n");
            Assert.Equal(35.5, weight.Value);
            Assert.Equal(Weight.WeightUnits.Ounces, weight.Units);

            // The Net_ and Tare_ prefixes send each pound and ounce pair to its own output. Tare 0
            // lb 4 oz gives 4, and with no Gross groups, gross stays null.
            generic.ImmediateWeightResponsePattern = @"N(?<Net_PoundValue>\d+) lb (?<Net_OunceValue>\d+(?:\.\d+)?) oz T(?<Tare_PoundValue>\d+) lb (?<Tare_OunceValue>\d+(?:\.\d+)?) oz\r\n";
            byte[] data = Encoding.ASCII.GetBytes("N2 lb 3.5 oz T0 lb 4 oz\r\n");
            Weight net, gross, tare;
            generic.ParseImmediateWeight(data, data.Length, out net, out gross, out tare);
            Assert.Equal(35.5, net.Value);
            Assert.Equal(4.0, tare.Value);
            Assert.Null(gross);
        }

        [Fact]
        public void WeightsConvertAndCompareAcrossUnits()
        {
            Weight kilogram = new Weight(1, Weight.WeightUnits.Kilograms);
            // Adding 500 g to 1 kg gives 1.5, expressed in the left operand's kilograms and
            // checked to 6 places.
            Weight total = kilogram + new Weight(500, Weight.WeightUnits.Grams);
            Assert.Equal(1.5, total.Value, 6);
            // Comparison converts across units. One pound is just under 454 g, so it compares
            // smaller.
            Assert.True(new Weight(1, Weight.WeightUnits.Pounds) < new Weight(454, Weight.WeightUnits.Grams));
            Assert.Equal(16.0, Weight.Convert(new Weight(1, Weight.WeightUnits.Pounds), Weight.WeightUnits.Ounces).Value, 6);
            // Two decimal places give 1.50, followed by the unit abbreviation.
            Assert.Equal("1.50 kg", Weight.GetDisplayedWeight(1.5, Weight.WeightUnits.Kilograms, 2, true));
        }
    }
}
