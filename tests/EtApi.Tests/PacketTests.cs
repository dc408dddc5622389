/*
 * Tests the wire format and the receive loop below EtApi. The first test builds an EtPacket and
 * reads its header back field by field. The others open an EtSocket, which listens on loopback
 * port 27413, and send it header and payload as separate UDP datagrams from a UdpClient. The
 * socket raises PacketReceived on its own reader thread, so results are collected in thread-safe
 * containers and polled with SpinWait.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Alea.Api.Tests
{
    public class PacketTests
    {
        [Fact]
        public void PacketHeaderCarriesMagicNumberCommandAndLengthAndRejectsBadOnes()
        {
            var p = new EtPacket();
            Assert.True(p.CreatePayload(Header.CommandTypeEnum.CalibrationSize));
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            byte[] h = p.Header.DataBytes;
            // The header layout checked here: bytes 0 to 7 hold the fixed magic number as an
            // Int64, byte 8 the packet type, bytes 9 and 10 the command type, and bytes 11 to 14
            // the payload length, which is 8 for CalibrationSize.
            Assert.Equal(15, h.Length);
            Assert.Equal(7667478153898399430, System.BitConverter.ToInt64(h, 0));
            Assert.Equal((byte)Header.PacketTypeEnum.Command, h[8]);
            Assert.Equal((short)Header.CommandTypeEnum.CalibrationSize, System.BitConverter.ToInt16(h, 9));
            Assert.Equal(8, System.BitConverter.ToInt32(h, 11));
            Assert.True(p.Header.CheckHeaderFormat());

            var badMagic = new Header();
            badMagic.DataBytes[0] ^= 1;
            Assert.False(badMagic.CheckHeaderFormat());

            var badLength = new Header();
            // A header whose byte array is 16 long fails even though its first 15 bytes are valid,
            // so the check also requires the exact length.
            badLength.DataBytes = new byte[16];
            System.Array.Copy(new Header().DataBytes, badLength.DataBytes, 15);
            Assert.False(badLength.CheckHeaderFormat());
        }

        [Fact]
        public void SocketDropsBadPacketsAndStillReadsTheNextGoodOne()
        {
            var received = new ConcurrentQueue<EtPacket>();
            var socket = new EtSocket();
            socket.PacketReceived += (sender, e) => received.Enqueue(e.Packet);
            // Its reader must not count as the test's pending work under xunit's synchronization context.
            SynchronizationContext.SetSynchronizationContext(null);
            Assert.True(socket.Open(false));
            try
            {
                using (var client = new UdpClient())
                {
                    var target = new IPEndPoint(IPAddress.Loopback, 27413);
                    var packet = new EtPacket();
                    packet.CreatePayload(Header.CommandTypeEnum.NoEvent);
                    packet.Header.PacketType = Header.PacketTypeEnum.Streaming;

                    // A payload one byte shorter than its header says.
                    client.Send(packet.Header.DataBytes, 15, target);
                    // The header claims the NoEvent length of 8, but only 7 bytes follow; the next
                    // datagram is a header again and must not be taken as the rest of this
                    // payload.
                    client.Send(new byte[7], 7, target);
                    // A command type that the library does not know.
                    packet.Header.CommandType = (Header.CommandTypeEnum)25;
                    client.Send(packet.Header.DataBytes, 15, target);
                    client.Send(packet.Payload.DataBytes, 8, target);

                    packet.Header.CommandType = Header.CommandTypeEnum.NoEvent;
                    packet.NoEvent.Timestamp = 42;
                    client.Send(packet.Header.DataBytes, 15, target);
                    client.Send(packet.Payload.DataBytes, 8, target);

                    Assert.True(SpinWait.SpinUntil(() => !received.IsEmpty, 2000));
                    // Single proves that both malformed pairs were dropped and that only the good
                    // packet with timestamp 42 was raised.
                    Assert.Equal(42, Assert.Single(received).NoEvent.Timestamp);
                }
            }
            finally
            {
                socket.Close();
            }
        }

        [Fact]
        public void CloseReturnsWhenAHandlerThrowsOrClosesTheSocketItself()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            var packet = new EtPacket();
            packet.CreatePayload(Header.CommandTypeEnum.NoEvent);
            packet.Header.PacketType = Header.PacketTypeEnum.Streaming;
            // true checks a handler that throws after signalling; false checks a handler that
            // calls Close itself on the reader thread, after which the test calls Close a second
            // time.
            foreach (bool throws in new[] { true, false })
            {
                var socket = new EtSocket();
                var handled = new ManualResetEventSlim();
                socket.PacketReceived += (sender, e) =>
                {
                    if (!throws)
                        socket.Close();
                    handled.Set();
                    if (throws)
                        throw new System.InvalidOperationException("the handler failed");
                };
                Assert.True(socket.Open(false));
                using (var client = new UdpClient())
                {
                    var target = new IPEndPoint(IPAddress.Loopback, 27413);
                    client.Send(packet.Header.DataBytes, 15, target);
                    client.Send(packet.Payload.DataBytes, 8, target);
                }
                Assert.True(handled.Wait(2000));
                // Close runs on a pool task, so a Close that hangs fails the two-second wait
                // instead of blocking the test.
                Task closed = Task.Run(socket.Close);
                Assert.True(SpinWait.SpinUntil(() => closed.IsCompleted, 2000));
            }
        }
    }
}
