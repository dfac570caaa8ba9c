// README example: connects ScaleCommunicator to the scale stand-in and prints the weights it parses.
using System;
using System.Configuration;
using System.Threading;
using Seagull.Scales;
using ScaleStandIn;

public static class Program
{
    /// <summary>
    /// "ScaleExample.exe" reads an NCI, an Ohaus and a generic scale over TCP;
    /// "ScaleExample.exe serial PORT STAND-IN-PORT" reads an Ohaus scale over a serial port pair.
    /// </summary>
    public static void Main(string[] args)
    {
        if (args.Length == 3 && args[0] == "serial")
        {
            Read("Ohaus (serial)", new OhausAdventurer(), "ohaus", new SerialPortSettings(args[1]), scale => scale.StartSerial(args[2]));
            return;
        }
        TcpPortSettings tcp = new TcpPortSettings();
        tcp.HostNameOrIpAddress = ConfigurationManager.AppSettings["ScaleHost"];
        // int.Parse throws when the ScalePort setting is missing or not a whole number, before any
        // scale is read.
        tcp.PortNumber = int.Parse(ConfigurationManager.AppSettings["ScalePort"]);
        Read("NCI", new NCI(), "nci", tcp, scale => scale.Start(tcp.PortNumber));
        Read("Ohaus", new OhausAdventurer(), "ohaus", tcp, scale => scale.Start(tcp.PortNumber));
        Read("Generic", GenericStandInProtocol(), "generic", tcp, scale => scale.Start(tcp.PortNumber));
    }

    /// <summary>A user-defined protocol for the stand-in's generic frames, e.g. "S N12.50kg T0.00kg".</summary>
    public static Generic GenericStandInProtocol()
    {
        Generic generic = new Generic("Stand-in generic");
        generic.ImmediateWeightCommand = new byte[] { (byte)'P', 0x0D, 0x0A };
        // "S N12.50kg T0.00kg\r\n" matches with NetStable "S", NetWeight "12.50", Net_kg and
        // TareWeight "0.00"; "U N-3.00lb T0.00lb\r\n" gives NetSign "-", Net_lb and no NetStable
        // group.
        generic.ImmediateWeightResponsePattern = @"(?:(?<NetStable>S)|U) N(?<NetSign>-)?(?<NetWeight>\d+\.\d+)(?:(?<Net_kg>kg)|(?<Net_lb>lb)) T(?<TareWeight>\d+\.\d+)(?:(?<Tare_kg>kg)|(?<Tare_lb>lb))\r\n";
        generic.TareCommand = new byte[] { (byte)'T', 0x0D, 0x0A };
        // "TA\r\n" matches with no Error group; "TE\r\n" matches and fills Error.
        generic.TareResponsePattern = @"TA\r\n|(?<Error>TE)\r\n";
        return generic;
    }

    private static void Read(string name, IScale protocol, string standInProtocol, PortSettings port, Action<ScaleSimulator> start)
    {
        using (ScaleSimulator scale = new ScaleSimulator(standInProtocol))
        {
            start(scale);
            scale.Gross = 12.5;
            ScaleDefinition definition = new ScaleDefinition();
            definition.PortSettings = port;
            ScaleCommunicator communicator = new ScaleCommunicator();
            communicator.WeightUpdated += (sender, e) =>
                Console.WriteLine("{0}: {1}, tare {2}, {3}", name, e.Weight, e.TareWeight, e.Stable ? "stable" : "not stable");
            Console.WriteLine("{0}: tare method {1}", name, communicator.StartConnection(protocol, definition, false));
            // ProtocolSettings polls every 250 ms by default, so 1500 ms leaves room for about six
            // readings.
            Thread.Sleep(1500);
            Console.WriteLine("-- the load moves");
            scale.Stable = false;
            Thread.Sleep(1000);
            Console.WriteLine("-- 20 kg, settled; tare");
            scale.Gross = 20;
            scale.Stable = true;
            Thread.Sleep(1500);
            // Tared at 20 kg, the later rise to 25 kg is the 5 kg the next message announces.
            communicator.Tare();
            Thread.Sleep(500);
            Console.WriteLine("-- 5 kg more");
            scale.Gross = 25;
            Thread.Sleep(1000);
            communicator.StopConnection();
        }
    }
}
