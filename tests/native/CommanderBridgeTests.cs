/*
 * Calls the Commander module's native bridge functions with raw memory and checks what they do to
 * managed objects. ConfigurePort and SetTriggerEvent are expected to find the SerialPortMonitor
 * registered under the bridge address, map the native enum values onto System.IO.Ports and monitor
 * rules, and do nothing when no monitor is registered. IsDefaultLocation and
 * ResetLocationToDefault reach a managed LocationManager through a GC handle stored inside a
 * native struct.
 */
extern alias commander;
using System;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using Seagull.Librarian.LocationSetup;
using Commander.Managed;
using Xunit;
using commander::ATL;
using Module1 = commander::Module1;
using CSerialPortMonitorBridge = commander::CSerialPortMonitorBridge;
using SLocationManager = commander::SLocationManager;
using SerialPortDataBits = commander::SerialPortDataBits;
using SerialPortParity = commander::SerialPortParity;
using SerialPortStopBits = commander::SerialPortStopBits;
using SerialPortFlowControl = commander::SerialPortFlowControl;
using SerialPortTriggerEventType = commander::SerialPortTriggerEventType;

namespace Seagull.Tests.Native
{
    public unsafe class CommanderBridgeTests
    {
        [Fact]
        public void ConfigurePortMapsNativeSettingsOntoPooledMonitor()
        {
            NativeHost.Load();
            // The 16 allocated bytes serve as the bridge address; that address is what links the
            // native call to the monitor.
            IntPtr bridge = NativeHost.Alloc(16);
            // The monitor is created for the bridge address, which is the address ConfigurePort
            // looks it up by.
            SerialPortMonitor monitor = new SerialPortMonitor(bridge, true);
            try
            {
                // Seven data bits map to 7 and hardware flow control maps to
                // Handshake.RequestToSend.
                Module1.ConfigurePort((CSerialPortMonitorBridge*)bridge, (f*)NativeHost.String("/dev/ttyS7"), 19200,
                    SerialPortDataBits.Seven, SerialPortParity.Even, SerialPortStopBits.Two, SerialPortFlowControl.Hardware);
                Assert.Equal("/dev/ttyS7", monitor.PortName);
                Assert.Equal(19200, monitor.BaudRate);
                Assert.Equal(7, monitor.DataBits);
                Assert.Equal(Parity.Even, monitor.Parity);
                Assert.Equal(StopBits.Two, monitor.StopBits);
                Assert.Equal(Handshake.RequestToSend, monitor.Handshake);

                // A second call overwrites every setting: Mark parity, One5 maps to OnePointFive,
                // and XonXoff maps to XOnXOff.
                Module1.ConfigurePort((CSerialPortMonitorBridge*)bridge, (f*)NativeHost.String("/dev/ttyS8"), 9600,
                    SerialPortDataBits.Eight, SerialPortParity.Mark, SerialPortStopBits.One5, SerialPortFlowControl.XonXoff);
                Assert.Equal(Parity.Mark, monitor.Parity);
                Assert.Equal(StopBits.OnePointFive, monitor.StopBits);
                Assert.Equal(Handshake.XOnXOff, monitor.Handshake);
            }
            finally
            {
                // Removing the monitor in finally clears the pool entry even when an assert fails.
                monitor.RemoveFromObjectPool();
            }
        }

        [Fact]
        public void UnknownBridgeIsSkipped()
        {
            NativeHost.Load();
            IntPtr bridge = NativeHost.Alloc(16);
            // Nothing is pooled under this address, so nothing is read or set and no exception is raised.
            Module1.ConfigurePort((CSerialPortMonitorBridge*)bridge, null, 9600,
                SerialPortDataBits.Eight, SerialPortParity.None, SerialPortStopBits.One, SerialPortFlowControl.None);
            // SetTriggerEvent likewise does nothing for an address with no monitor, and neither
            // call registers one.
            Module1.SetTriggerEvent((CSerialPortMonitorBridge*)bridge, SerialPortTriggerEventType.MatchCount, 3);
            Assert.Null(SerialPortMonitor.GetItemFromObjectPool(bridge));
        }

        [Fact]
        public void TriggerEventsSetMonitorRule()
        {
            NativeHost.Load();
            IntPtr bridge = NativeHost.Alloc(16);
            SerialPortMonitor monitor = new SerialPortMonitor(bridge, true);
            try
            {
                // A MatchCount trigger becomes the "number of characters received" rule, carrying
                // the count 12.
                Module1.SetTriggerEvent((CSerialPortMonitorBridge*)bridge, SerialPortTriggerEventType.MatchCount, 12);
                Assert.Equal(SerialPortMonitorType.MonitorType.NumberOfCharactersReceived, monitor.MonitorType.type);
                Assert.Equal(12, monitor.MonitorType.numberOfCharacterExpecting);

                // For a Character trigger the last argument decides the rule: false gives the
                // Excluded sequence rule and true gives the Included one; the sequence is stored
                // as given.
                Module1.SetTriggerEvent((CSerialPortMonitorBridge*)bridge, SerialPortTriggerEventType.Character, (f*)NativeHost.String("\r\n"), false);
                Assert.Equal(SerialPortMonitorType.MonitorType.SequenceOfCharacterReceivedExcluded, monitor.MonitorType.type);
                Assert.Equal("\r\n", monitor.MonitorType.sequenceOfCharacter);

                Module1.SetTriggerEvent((CSerialPortMonitorBridge*)bridge, SerialPortTriggerEventType.Character, (f*)NativeHost.String("#"), true);
                Assert.Equal(SerialPortMonitorType.MonitorType.SequenceOfCharacterReceivedIncluded, monitor.MonitorType.type);
            }
            finally
            {
                monitor.RemoveFromObjectPool();
            }
        }
    
        [Fact]
        public void LocationDefaultsGoThroughManagerHandle()
        {
            // A unique temp XML file backs the manager, with /srv/default recorded as the default
            // for Commander/Scripts.
            string file = Path.Combine(Path.GetTempPath(), "native-locations-" + Guid.NewGuid().ToString("N") + ".xml");
            LocationManager manager = new LocationManager(file);
            manager.InitSetting("Commander", "Scripts", "/srv/default");
            // The native location manager keeps the managed one behind a GC handle at offset 12.
            IntPtr native = NativeHost.Alloc(32);
            // The GC handle keeps the manager reachable and turns it into a pointer-sized value
            // that the native code can read back.
            GCHandle handle = GCHandle.Alloc(manager);
            Marshal.WriteInt32(native, 12, (int)GCHandle.ToIntPtr(handle));
            fixed (char* app = "Commander", location = "Scripts")
            {
                Assert.True(Module1.IsDefaultLocation((SLocationManager*)native, app, location));
                manager.SetLocation("Commander", "Scripts", "/srv/other");
                Assert.False(Module1.IsDefaultLocation((SLocationManager*)native, app, location));
                // Resetting restores /srv/default, which the last assert reads through the managed
                // side.
                Module1.ResetLocationToDefault((SLocationManager*)native, app, location);
                Assert.True(Module1.IsDefaultLocation((SLocationManager*)native, app, location));
                Assert.Equal("/srv/default", manager.GetLocation("Commander", "Scripts"));
            }
            // The handle is freed and the file deleted only after all native calls are done.
            handle.Free();
            File.Delete(file);
        }
    }
}
