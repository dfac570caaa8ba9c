/*
 * Tests the managed serial-port monitor over a pseudo-terminal pair, along with its object pool, a
 * comments control and a file-naming helper. Each serial test opens PortA of a PtyPair through
 * OpenMonitor and drives data in from PortB. It closes the monitor before checking what the
 * OnTrigger handler collected, so no trigger runs during the assertion. FindAvailableFile is
 * internal, so the test reaches it through reflection with its path passed by reference.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Commander.Managed;
using Xunit;

namespace Seagull.Tests.Symbols
{
    public class CommanderTests
    {
        /// <summary>
        /// The trigger rule is assigned before Open. The port is then opened at 9600 baud, 8 data
        /// bits, no parity, one stop bit and no handshake.
        /// </summary>
        private static SerialPortMonitor OpenMonitor(PtyPair pty, SerialPortMonitorType type)
        {
            SerialPortMonitor monitor = new SerialPortMonitor(IntPtr.Zero);
            monitor.MonitorType = type;
            // Open drops what was received before it; none of this reaches a trigger.
            pty.SendStale();
            Assert.True(monitor.Open(pty.PortA, 9600, 8, Parity.None, StopBits.One, Handshake.None));
            pty.Pump(monitor);
            return monitor;
        }

        [Fact]
        public void SerialMonitorOpensWritesAndCloses()
        {
            using (PtyPair pty = new PtyPair())
            {
                // IsAvailable is true for an existing pseudo-terminal and false for a name that
                // does not exist.
                Assert.True(SerialPortMonitor.IsAvailable(pty.PortA));
                Assert.False(SerialPortMonitor.IsAvailable(pty.PortA + "missing"));

                SerialPortMonitor monitor = OpenMonitor(pty, new SerialPortMonitorType());
                Assert.True(monitor.Isopened);
                // Bytes written to PortA come out of PortB. A single Read into the 16-byte buffer
                // is expected to return all six bytes.
                monitor.WriteString("PING\r\n");
                using (FileStream b = new FileStream(pty.PortB, FileMode.Open, FileAccess.Read))
                {
                    byte[] buffer = new byte[16];
                    int n = b.Read(buffer, 0, buffer.Length);
                    Assert.Equal("PING\r\n", System.Text.Encoding.ASCII.GetString(buffer, 0, n));
                }
                monitor.Close();
                Assert.False(monitor.Isopened);
                // Stale data is sent again before Open(), which takes no settings and reopens with
                // those given earlier, so the reopen also faces pending input.
                pty.SendStale();
                Assert.True(monitor.Open());
                monitor.Close();
            }
        }

        /// <summary>
        /// Each case gives a trigger rule, the text sent and the exact triggers expected; data that
        /// never completes a trigger never appears. Three characters per trigger turn abcdefg into
        /// abc and def, with g held. An included terminator yields OK\r\n while NO waits. The
        /// excluded form strips \r\n. A transfer count of 2 splits abcde into ab and cd.
        /// </summary>
        public static IEnumerable<object[]> Triggers()
        {
            // The first four are set as the library's own callers do, the last two as the native bridge (015) does.
            yield return new object[] { new SerialPortMonitorType { type = SerialPortMonitorType.MonitorType.NumberOfCharactersReceived, numberOfCharacterExpecting = 3 }, "abcdefg", new[] { "abc", "def" } };
            yield return new object[] { new SerialPortMonitorType { type = SerialPortMonitorType.MonitorType.SequenceOfCharacterReceivedIncluded, sequenceOfCharacter = "\r\n" }, "OK\r\nNO", new[] { "OK\r\n" } };
            yield return new object[] { new SerialPortMonitorType { type = SerialPortMonitorType.MonitorType.PerCharacter }, "ab", new[] { "a", "b" } };
            // The two writes arrive 50 ms apart, inside the 300 ms idle timeout, so a single
            // trigger carrying abcd fires once the line goes quiet.
            yield return new object[] { new SerialPortMonitorType { type = SerialPortMonitorType.MonitorType.ConnectionBecomesIdle, idleTimeout = 300 }, "ab|cd", new[] { "abcd" } };
            yield return new object[] { new SerialPortMonitorType(SerialPortMonitorType.MonitorType.Excluded, "\r\n"), "OK\r\nGO\r\n", new[] { "OK", "GO" } };
            yield return new object[] { new SerialPortMonitorType(SerialPortMonitorType.MonitorType.TransferredCount, 2), "abcde", new[] { "ab", "cd" } };
        }

        [Theory]
        [MemberData(nameof(Triggers))]
        public void SerialMonitorTriggersByRule(SerialPortMonitorType type, string sent, string[] expected)
        {
            using (PtyPair pty = new PtyPair())
            {
                List<string> received = new List<string>();
                SerialPortMonitor monitor = OpenMonitor(pty, type);
                // Triggers arrive on the monitor's side, so the list is locked both here and when
                // it is read.
                monitor.OnTrigger += (sender, args) => { lock (received) received.Add(args.ReceivedString); };
                // "|" splits the data into two writes 50 ms apart.
                foreach (string part in sent.Split('|'))
                {
                    pty.SendFromB(part);
                    Thread.Sleep(50);
                }
                // Waits up to 100 × 50 ms = 5 s for the expected count, then 200 ms more so that
                // any extra trigger shows up in the exact comparison.
                for (int i = 0; i < 100 && received.Count < expected.Length; i++)
                    Thread.Sleep(50);
                Thread.Sleep(200);
                monitor.Close();
                lock (received)
                    Assert.Equal(expected, received.ToArray());
            }
        }

        [Fact]
        public void ObjectPoolFindsMonitorByBridgeKey()
        {
            IntPtr key = (IntPtr)0x5150;
            // Constructing with a key and true registers the monitor in the pool under that key. A
            // second monitor with the same key replaces the first, and removing it leaves nothing
            // under the key.
            SerialPortMonitor first = new SerialPortMonitor(key, true);
            Assert.Same(first, SerialPortMonitor.GetItemFromObjectPool(key));
            SerialPortMonitor second = new SerialPortMonitor(key, true);
            Assert.Same(second, SerialPortMonitor.GetItemFromObjectPool(key));
            second.RemoveFromObjectPool();
            Assert.Null(SerialPortMonitor.GetItemFromObjectPool(key));
        }

        [Fact]
        public void CommentsControlKeepsEditsApartFromCallersObject()
        {
            using (CommentsControl control = new CommentsControl())
            {
                // The editors are found among the children of the control's first child. There
                // must be exactly one RichTextBox and one CheckBox, otherwise Single throws.
                Control[] all = control.Controls[0].Controls.Cast<Control>().ToArray();
                RichTextBox text = all.OfType<RichTextBox>().Single();
                CheckBox popup = all.OfType<CheckBox>().Single();
                Assert.False(string.IsNullOrEmpty(popup.Text));

                CommentsControl.CommentsParam given = new CommentsControl.CommentsParam { sTaskListComments = "Load paper", cbPopup = CheckState.Checked };
                control.DataIn(given);
                Assert.Equal("Load paper", text.Text);
                Assert.True(popup.Checked);

                text.Text = "Load labels";
                popup.Checked = false;
                CommentsControl.CommentsParam taken = null;
                // DataOut receives a null reference and fills it with a new CommentsParam holding
                // the edited text and check state. The object given to DataIn keeps its original
                // text.
                control.DataOut(ref taken);
                Assert.Equal("Load labels", taken.sTaskListComments);
                Assert.Equal(CheckState.Unchecked, taken.cbPopup);
                Assert.Equal("Load paper", given.sTaskListComments);
            }
        }

        [Fact]
        public void FindAvailableFileNumbersTakenNames()
        {
            Type support = typeof(SerialPortMonitor).Assembly.GetType("Commander.Managed.Support");
            MethodInfo find = support.GetMethod("FindAvailableFile", new[] { typeof(string).MakeByRefType(), typeof(bool) });
            string dir = Path.Combine(Path.GetTempPath(), "free" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // A free name with false returns null and leaves the path unchanged.
                object[] args = { Path.Combine(dir, "log.txt"), false };
                Assert.Null(find.Invoke(null, args));
                Assert.Equal(Path.Combine(dir, "log.txt"), args[0]);

                File.WriteAllText(Path.Combine(dir, "log.txt"), "");
                // When the name is taken and true is passed, a numbered name is chosen and the
                // file is created and returned open for writing. The ref argument is updated to
                // the new name.
                args = new object[] { Path.Combine(dir, "log.txt"), true };
                using (FileStream opened = (FileStream)find.Invoke(null, args))
                    Assert.True(opened.CanWrite);
                Assert.Equal(dir + "\\log(1).txt", args[0]);
                Assert.True(File.Exists(Path.Combine(dir, "log(1).txt")));

                args = new object[] { Path.Combine(dir, "no", "log.txt"), false };
                // A missing folder makes the call throw. Reflection wraps the exception, so any
                // exception type is accepted.
                Assert.ThrowsAny<Exception>(() => find.Invoke(null, args));

                args = new object[] { Path.Combine(dir, new string('x', 300) + ".txt"), true };
                // A 300-character name is tried on a worker task, so a call that never returns
                // cannot hang the test. It must end faulted within 10 s.
                Task<object> tooLong = Task.Run(() => find.Invoke(null, args));
                Assert.True(((IAsyncResult)tooLong).AsyncWaitHandle.WaitOne(10000) && tooLong.IsFaulted);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
