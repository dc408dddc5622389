/*
 * Stand-in for the eye-tracking server and its camera device, which these machines lack; no part
 * of the library. It speaks the library's protocol through the library's own EtSocket (server
 * side), EtPacket and payload classes: every Command packet is answered with an Ack packet of the
 * same command type whose payload starts as a copy of the request's. Blink, fixation and general
 * parameters are remembered and read back. What the device would report comes from a session
 * script, one packet a line, '#' starting a comment:
 *   TRIGGER PACKETTYPE COMMANDTYPE [Property=Value ...]
 * An Ack line sets its properties on the reply to TRIGGER; every other line is sent, in the
 * script's order, right after that reply.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Alea.Api.Stubs
{
    public class EtServer
    {
        class ScriptLine
        {
            public Header.CommandTypeEnum Trigger;
            public EtPacket Packet;
            public string[] Properties;
        }

        readonly List<ScriptLine> _script = new List<ScriptLine>();
        readonly ManualResetEvent _stopped = new ManualResetEvent(false);
        readonly Dictionary<int, double> _generalParameters = new Dictionary<int, double>();
        SetBlinkParameter _blinkParameter = new SetBlinkParameter();
        SetFixationParameter _fixationParameter = new SetFixationParameter();
        EtSocket _socket;

        public EtServer(string[] lines)
        {
            foreach (string line in lines)
            {
                string[] words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;

                // Built here, so that a wrong line fails when the script is read.
                var packet = new EtPacket();
                packet.CreatePayload(Enum.Parse<Header.CommandTypeEnum>(words[2]));
                packet.Header.PacketType = Enum.Parse<Header.PacketTypeEnum>(words[1]);
                SetProperties(packet.Payload, words[3..]);
                _script.Add(new ScriptLine { Trigger = Enum.Parse<Header.CommandTypeEnum>(words[0]), Packet = packet, Properties = words[3..] });
            }
        }

        public bool Start(int listenPort, int sendPort)
        {
            _socket = new EtSocket();
            _socket.Port1 = listenPort;
            _socket.Port2 = sendPort;
            _socket.PacketReceived += PacketReceived;
            return _socket.Open(true);
        }

        public void Stop()
        {
            lock (_stopped)
            {
                _socket.Close();
                _stopped.Set();
            }
        }

        public static void Main(string[] args)
        {
            var server = new EtServer(File.ReadAllLines(args[0]));
            int listenPort = args.Length > 2 ? int.Parse(args[1]) : 27412;
            int sendPort = args.Length > 2 ? int.Parse(args[2]) : 27413;
            if (!server.Start(listenPort, sendPort))
            {
                Environment.Exit(1);
            }
            Console.WriteLine("EtServer: listening on port " + listenPort + ", sending to port " + sendPort);
            server._stopped.WaitOne();
        }

        void PacketReceived(object sender, EtPacketReceivedArgs e)
        {
            EtPacket request = e.Packet;
            if (request.Header.PacketType != Header.PacketTypeEnum.Command)
                return;

            Header.CommandTypeEnum command = request.Header.CommandType;
            var reply = new EtPacket();
            reply.CreatePayload(command);
            reply.Header.PacketType = Header.PacketTypeEnum.Ack;
            reply.Payload.DataBytes = (byte[])request.Payload.DataBytes.Clone();

            switch (command)
            {
                case Header.CommandTypeEnum.SetBlinkParameter: _blinkParameter = request.SetBlinkParameter; break;
                case Header.CommandTypeEnum.SetFixationParameter: _fixationParameter = request.SetFixationParameter; break;
                case Header.CommandTypeEnum.SetGeneralParameter:
                    _generalParameters[request.SetGeneralParameter.ID] = request.SetGeneralParameter.Value;
                    break;
                case Header.CommandTypeEnum.GetBlinkParameter:
                    reply.GetBlinkParameter.MinDuration = _blinkParameter.MinDuration;
                    reply.GetBlinkParameter.MaxDuration = _blinkParameter.MaxDuration;
                    break;
                case Header.CommandTypeEnum.GetFixationParameter:
                    reply.GetFixationParameter.MinDuration = _fixationParameter.MinDuration;
                    reply.GetFixationParameter.MaxDispersion = _fixationParameter.MaxDispersion;
                    break;
                case Header.CommandTypeEnum.GetGeneralParameter:
                    _generalParameters.TryGetValue(reply.GetGeneralParameter.ID, out double value);
                    reply.GetGeneralParameter.Value = value;
                    break;
            }

            List<ScriptLine> lines = _script.FindAll(line => line.Trigger == command);
            foreach (ScriptLine line in lines)
            {
                if (line.Packet.Header.PacketType == Header.PacketTypeEnum.Ack)
                    SetProperties(reply.Payload, line.Properties);
            }
            _socket.SendPacket(reply);

            foreach (ScriptLine line in lines)
            {
                if (line.Packet.Header.PacketType != Header.PacketTypeEnum.Ack)
                    _socket.SendPacket(line.Packet);
            }

            if (command == Header.CommandTypeEnum.Exit)
                Stop();
        }

        static void SetProperties(ByteUnion payload, string[] properties)
        {
            foreach (string property in properties)
            {
                string[] pair = property.Split('=', 2);
                var info = payload.GetType().GetProperty(pair[0]);
                Type type = info.PropertyType;
                object value = type.IsEnum ? Enum.Parse(type, pair[1])
                    : type == typeof(int[]) ? Array.ConvertAll(pair[1].Split(','), s => int.Parse(s, CultureInfo.InvariantCulture))
                    : Convert.ChangeType(pair[1], type, CultureInfo.InvariantCulture);
                info.SetValue(payload, value);
            }
        }
    }
}
