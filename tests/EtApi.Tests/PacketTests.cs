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
            badLength.DataBytes = new byte[16];
            System.Array.Copy(new Header().DataBytes, badLength.DataBytes, 15);
            Assert.False(badLength.CheckHeaderFormat());
        }
    }
}
