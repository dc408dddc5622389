/*
 * Defines the fixed-size payloads for streamed samples, events and commands. Each is a ByteUnion
 * whose constructor sets the buffer length and whose properties read and write typed values at
 * fixed byte offsets. A double is stored as its IEEE 754 bits through BitConverter and the Int64
 * accessors, so it round-trips exactly. A field stored as Int16 is exposed as int: the getter
 * sign-extends it and the setter keeps only the low 16 bits. Strings are UTF-16 little-endian text
 * preceded by an Int32 byte count, and payloads without properties still carry a one-byte zero
 * buffer.
 */
namespace Alea.Api
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Layout: an Int64 timestamp at 0, then 40 doubles in 8-byte steps from 8 to 320. Each
    /// property's offset is its slot number times 8.
    /// </summary>
    [ComVisible(false)]
    public class RawDataSample : ByteUnion
    {
        /// <summary>
        /// 328 bytes is 41 slots of 8 bytes; the last slot, IntelliGazeY, ends at 328.
        /// </summary>
        public RawDataSample() : base(328u)
        {
        }

        /// <summary>
        /// Stored as a plain little-endian Int64, not as the bits of a double.
        /// </summary>
        public long Timestamp
        {
            get => 
                base.ReadInt64(0u);
            set => 
                base.WriteInt64(0u, value);
        }

        /// <summary>
        /// Reads the 8 bytes at offset 8 as an Int64 and reinterprets those bits as a double, so
        /// NaN and infinities pass through unchanged. The setter is the exact reverse, and every
        /// double property below works the same way at its own offset.
        /// </summary>
        public double LeftEyeballPosX
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(8u));
            }
            set
            {
                base.WriteInt64(8u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double LeftEyeballPosY
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(16u));
            }
            set
            {
                base.WriteInt64(16u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double LeftEyeballPosZ
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(24u));
            }
            set
            {
                base.WriteInt64(24u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        /// <summary>
        /// Slot 4, at offset 32. The left eyeball takes slots 1 to 4 (X, Y, Z, confidence), and the
        /// right eyeball takes the next four, from offset 40.
        /// </summary>
        public double LeftEyeballConfidence
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(32u));
            }
            set
            {
                base.WriteInt64(32u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double RightEyeballPosX
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(40u));
            }
            set
            {
                base.WriteInt64(40u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double RightEyeballPosY
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(48u));
            }
            set
            {
                base.WriteInt64(48u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double RightEyeballPosZ
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(56u));
            }
            set
            {
                base.WriteInt64(56u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double RightEyeballConfidence
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(64u));
            }
            set
            {
                base.WriteInt64(64u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        /// <summary>
        /// Gaze vectors fill offsets 72 to 128, left eye first, each as X, Y, Z and confidence.
        /// </summary>
        public double LeftGazeVectorX
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(72u));
            }
            set
            {
                base.WriteInt64(72u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double LeftGazeVectorY
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(80u));
            }
            set
            {
                base.WriteInt64(80u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double LeftGazeVectorZ
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(88u));
            }
            set
            {
                base.WriteInt64(88u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double LeftGazeVectorConfidence
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(96u));
            }
            set
            {
                base.WriteInt64(96u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double RightGazeVectorX
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(104u));
            }
            set
            {
                base.WriteInt64(104u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double RightGazeVectorY
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(112u));
            }
            set
            {
                base.WriteInt64(112u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double RightGazeVectorZ
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(120u));
            }
            set
            {
                base.WriteInt64(120u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double RightGazeVectorConfidence
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(128u));
            }
            set
            {
                base.WriteInt64(128u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        /// <summary>
        /// Each pupil diameter takes one slot: left at 136, right at 144.
        /// </summary>
        public double LeftPupilDiameter
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(136u));
            }
            set
            {
                base.WriteInt64(136u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double RightPupilDiameter
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(144u));
            }
            set
            {
                base.WriteInt64(144u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        /// <summary>
        /// Per-eye gaze positions take offsets 152 to 192 as X, Y and confidence, left eye then
        /// right.
        /// </summary>
        public double LeftGazePositionX
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(152u));
            }
            set
            {
                base.WriteInt64(152u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double LeftGazePositionY
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(160u));
            }
            set
            {
                base.WriteInt64(160u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double LeftGazeConfidence
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(168u));
            }
            set
            {
                base.WriteInt64(168u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double RightGazePositionX
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(176u));
            }
            set
            {
                base.WriteInt64(176u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double RightGazePositionY
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(184u));
            }
            set
            {
                base.WriteInt64(184u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double RightGazeConfidence
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(192u));
            }
            set
            {
                base.WriteInt64(192u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        /// <summary>
        /// Head position X, Y, Z sits at 200, 208 and 216, followed by the pose angles and their
        /// confidence up to 248.
        /// </summary>
        public double HeadPositionX
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(200u));
            }
            set
            {
                base.WriteInt64(200u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double HeadPositionY
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(208u));
            }
            set
            {
                base.WriteInt64(208u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double HeadPositionZ
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(216u));
            }
            set
            {
                base.WriteInt64(216u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        /// <summary>
        /// The angles are stored in the order yaw, roll, pitch, at 224, 232 and 240.
        /// </summary>
        public double HeadYaw
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(224u));
            }
            set
            {
                base.WriteInt64(224u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double HeadRoll
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(232u));
            }
            set
            {
                base.WriteInt64(232u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double HeadPitch
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(240u));
            }
            set
            {
                base.WriteInt64(240u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double HeadPoseConfidence
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(248u));
            }
            set
            {
                base.WriteInt64(248u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        /// <summary>
        /// Translation speeds sit at 256 to 272 and rotation speeds at 280 to 296, each as X, Y, Z,
        /// with one shared confidence at 304.
        /// </summary>
        public double HeadTranslationSpeedX
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(256u));
            }
            set
            {
                base.WriteInt64(256u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double HeadTranslationSpeedY
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(264u));
            }
            set
            {
                base.WriteInt64(264u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double HeadTranslationSpeedZ
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(272u));
            }
            set
            {
                base.WriteInt64(272u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double HeadRotationSpeedX
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(280u));
            }
            set
            {
                base.WriteInt64(280u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double HeadRotationSpeedY
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(288u));
            }
            set
            {
                base.WriteInt64(288u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double HeadRotationSpeedZ
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(296u));
            }
            set
            {
                base.WriteInt64(296u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double HeadSpeedConfidence
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(304u));
            }
            set
            {
                base.WriteInt64(304u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        /// <summary>
        /// IntelliGazeX and IntelliGazeY fill the last two slots, 312 and 320. A field added after
        /// them would need the constructor size raised past 328, or its accessors would throw.
        /// </summary>
        public double IntelliGazeX
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(312u));
            }
            set
            {
                base.WriteInt64(312u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double IntelliGazeY
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(320u));
            }
            set
            {
                base.WriteInt64(320u, BitConverter.DoubleToInt64Bits(value));
            }
        }
    }

    /// <summary>
    /// 20 bytes: an Int64 timestamp at 0, an Int32 duration at 8, then four Int16 values at 12, 14,
    /// 16 and 18.
    /// </summary>
    [ComVisible(false)]
    public class FixationEvent : ByteUnion
    {
        public FixationEvent() : base(20u)
        {
        }

        public long Timestamp
        {
            get => 
                base.ReadInt64(0u);
            set => 
                base.WriteInt64(0u, value);
        }

        public int Duration
        {
            get => 
                base.ReadInt32(8u);
            set => 
                base.WriteInt32(8u, value);
        }

        /// <summary>
        /// Stored as Int16 but typed int, so the setter's cast keeps only the low 16 bits. In the
        /// default unchecked context, 40000 is written as 0x9C40 and read back as -25536. Values
        /// from -32768 to 32767 round-trip unchanged, and the other Int16-backed properties behave
        /// the same way.
        /// </summary>
        public int PositionX
        {
            get => 
                base.ReadInt16(12u);
            set => 
                base.WriteInt16(12u, (short) value);
        }

        public int PositionY
        {
            get => 
                base.ReadInt16(14u);
            set => 
                base.WriteInt16(14u, (short) value);
        }

        public int DispersionX
        {
            get => 
                base.ReadInt16(16u);
            set => 
                base.WriteInt16(16u, (short) value);
        }

        public int DispersionY
        {
            get => 
                base.ReadInt16(18u);
            set => 
                base.WriteInt16(18u, (short) value);
        }
    }

    /// <summary>
    /// 12 bytes: the same timestamp and duration as FixationEvent, with no position fields.
    /// </summary>
    [ComVisible(false)]
    public class SaccadeEvent : ByteUnion
    {
        public SaccadeEvent() : base(12u)
        {
        }

        public long Timestamp
        {
            get => 
                base.ReadInt64(0u);
            set => 
                base.WriteInt64(0u, value);
        }

        public int Duration
        {
            get => 
                base.ReadInt32(8u);
            set => 
                base.WriteInt32(8u, value);
        }
    }

    /// <summary>
    /// 16 bytes, laid out like the first 16 of FixationEvent: timestamp, duration, then a position
    /// as two Int16 values at 12 and 14.
    /// </summary>
    [ComVisible(false)]
    public class BlinkEvent : ByteUnion
    {
        public BlinkEvent() : base(16u)
        {
        }

        public long Timestamp
        {
            get => 
                base.ReadInt64(0u);
            set => 
                base.WriteInt64(0u, value);
        }

        public int Duration
        {
            get => 
                base.ReadInt32(8u);
            set => 
                base.WriteInt32(8u, value);
        }

        public int PositionX
        {
            get => 
                base.ReadInt16(12u);
            set => 
                base.WriteInt16(12u, (short) value);
        }

        public int PositionY
        {
            get => 
                base.ReadInt16(14u);
            set => 
                base.WriteInt16(14u, (short) value);
        }
    }

    /// <summary>
    /// 8 bytes that hold only a timestamp.
    /// </summary>
    [ComVisible(false)]
    public class NoEvent : ByteUnion
    {
        public NoEvent() : base(8u)
        {
        }

        public long Timestamp
        {
            get => 
                base.ReadInt64(0u);
            set => 
                base.WriteInt64(0u, value);
        }
    }

    /// <summary>
    /// 10 bytes of five consecutive Int16 values: ID, X, Y, Width and Height at 0, 2, 4, 6 and 8.
    /// </summary>
    [ComVisible(false)]
    public class BlickfangEvent : ByteUnion
    {
        public BlickfangEvent() : base(10u)
        {
        }

        public int ID
        {
            get => 
                base.ReadInt16(0u);
            set => 
                base.WriteInt16(0u, (short) value);
        }

        public int X
        {
            get => 
                base.ReadInt16(2u);
            set => 
                base.WriteInt16(2u, (short) value);
        }

        public int Y
        {
            get => 
                base.ReadInt16(4u);
            set => 
                base.WriteInt16(4u, (short) value);
        }

        public int Width
        {
            get => 
                base.ReadInt16(6u);
            set => 
                base.WriteInt16(6u, (short) value);
        }

        public int Height
        {
            get => 
                base.ReadInt16(8u);
            set => 
                base.WriteInt16(8u, (short) value);
        }
    }

    /// <summary>
    /// 1028 bytes: an Int32 ID at 0, an Int32 byte count at 4 and text from 8. That leaves 1020
    /// bytes for text, which is 510 UTF-16 code units.
    /// </summary>
    [ComVisible(false)]
    public class GeneralEvent : ByteUnion
    {
        public GeneralEvent() : base(1028u)
        {
        }

        public int ID
        {
            get => 
                base.ReadInt32(0u);
            set => 
                base.WriteInt32(0u, value);
        }

        /// <summary>
        /// The text is UTF-16 little-endian with no byte-order mark, as UnicodeEncoding's GetBytes
        /// writes it.
        /// </summary>
        public string Data
        {
            get
            {
                UnicodeEncoding encoding = new UnicodeEncoding();
                // Decodes exactly as many bytes as the count at offset 4 says. A negative count,
                // or one reaching past byte 1028, makes ReadBytes throw. A fresh buffer has a
                // count of 0 and yields an empty string.
                int length = base.ReadInt32(4u);
                byte[] bytes = base.ReadBytes(8u, (uint) length);
                return encoding.GetString(bytes, 0, bytes.Length);
            }
            set
            {
                UnicodeEncoding encoding = new UnicodeEncoding();
                // The count is written first, then the bytes: "Hi" stores 4 at offset 4 and 48 00
                // 69 00 at offsets 8 to 11. Bytes left over from a longer earlier value stay in
                // the buffer but fall outside the new count. Text longer than 510 code units makes
                // WriteBytes throw after the count is already written, and null throws in
                // GetByteCount.
                base.WriteInt32(4u, encoding.GetByteCount(value));
                base.WriteBytes(8u, encoding.GetBytes(value));
            }
        }
    }

    /// <summary>
    /// The same 10-byte layout of five Int16 values as BlickfangEvent, so the same bytes read the
    /// same way through either class.
    /// </summary>
    [ComVisible(false)]
    public class AddBlickfang : ByteUnion
    {
        public AddBlickfang() : base(10u)
        {
        }

        public int ID
        {
            get => 
                base.ReadInt16(0u);
            set => 
                base.WriteInt16(0u, (short) value);
        }

        public int X
        {
            get => 
                base.ReadInt16(2u);
            set => 
                base.WriteInt16(2u, (short) value);
        }

        public int Y
        {
            get => 
                base.ReadInt16(4u);
            set => 
                base.WriteInt16(4u, (short) value);
        }

        public int Width
        {
            get => 
                base.ReadInt16(6u);
            set => 
                base.WriteInt16(6u, (short) value);
        }

        public int Height
        {
            get => 
                base.ReadInt16(8u);
            set => 
                base.WriteInt16(8u, (short) value);
        }
    }

    /// <summary>
    /// Has no properties; the whole payload is a single zero byte.
    /// </summary>
    [ComVisible(false)]
    public class ClearBlickfang : ByteUnion
    {
        public ClearBlickfang() : base(1u)
        {
        }
    }

    /// <summary>
    /// 8 bytes: position X and Y, size and opacity, as Int16 values at 0, 2, 4 and 6.
    /// </summary>
    [ComVisible(false)]
    public class ShowStatusWindow : ByteUnion
    {
        public ShowStatusWindow() : base(8u)
        {
        }

        public int PositionX
        {
            get => 
                base.ReadInt16(0u);
            set => 
                base.WriteInt16(0u, (short) value);
        }

        public int PositionY
        {
            get => 
                base.ReadInt16(2u);
            set => 
                base.WriteInt16(2u, (short) value);
        }

        public int Size
        {
            get => 
                base.ReadInt16(4u);
            set => 
                base.WriteInt16(4u, (short) value);
        }

        public int Opacity
        {
            get => 
                base.ReadInt16(6u);
            set => 
                base.WriteInt16(6u, (short) value);
        }
    }

    /// <summary>
    /// A one-byte zero payload, like ClearBlickfang.
    /// </summary>
    [ComVisible(false)]
    public class HideStatusWindow : ByteUnion
    {
        public HideStatusWindow() : base(1u)
        {
        }
    }

    /// <summary>
    /// A one-byte zero payload that carries no fields.
    /// </summary>
    [ComVisible(false)]
    public class QuitServer : ByteUnion
    {
        public QuitServer() : base(1u)
        {
        }
    }

    /// <summary>
    /// 4 bytes: X and Y as Int16 values at 0 and 2.
    /// </summary>
    [ComVisible(false)]
    public class SetCorrectionPoint : ByteUnion
    {
        public SetCorrectionPoint() : base(4u)
        {
        }

        public int PositionX
        {
            get => 
                base.ReadInt16(0u);
            set => 
                base.WriteInt16(0u, (short) value);
        }

        public int PositionY
        {
            get => 
                base.ReadInt16(2u);
            set => 
                base.WriteInt16(2u, (short) value);
        }
    }

    /// <summary>
    /// 4 bytes: minimum and maximum duration as Int16 values at 0 and 2. GetBlinkParameter has the
    /// identical layout, so the bytes of one read correctly as the other.
    /// </summary>
    [ComVisible(false)]
    public class SetBlinkParameter : ByteUnion
    {
        public SetBlinkParameter() : base(4u)
        {
        }

        public int MinDuration
        {
            get => 
                base.ReadInt16(0u);
            set => 
                base.WriteInt16(0u, (short) value);
        }

        public int MaxDuration
        {
            get => 
                base.ReadInt16(2u);
            set => 
                base.WriteInt16(2u, (short) value);
        }
    }

    /// <summary>
    /// The same layout as SetBlinkParameter.
    /// </summary>
    [ComVisible(false)]
    public class GetBlinkParameter : ByteUnion
    {
        public GetBlinkParameter() : base(4u)
        {
        }

        public int MinDuration
        {
            get => 
                base.ReadInt16(0u);
            set => 
                base.WriteInt16(0u, (short) value);
        }

        public int MaxDuration
        {
            get => 
                base.ReadInt16(2u);
            set => 
                base.WriteInt16(2u, (short) value);
        }
    }

    /// <summary>
    /// 4 bytes: MinDuration at 0 and MaxDispersion at 2, both Int16. GetFixationParameter matches
    /// this layout.
    /// </summary>
    [ComVisible(false)]
    public class SetFixationParameter : ByteUnion
    {
        public SetFixationParameter() : base(4u)
        {
        }

        public int MinDuration
        {
            get => 
                base.ReadInt16(0u);
            set => 
                base.WriteInt16(0u, (short) value);
        }

        public int MaxDispersion
        {
            get => 
                base.ReadInt16(2u);
            set => 
                base.WriteInt16(2u, (short) value);
        }
    }

    /// <summary>
    /// The same layout as SetFixationParameter.
    /// </summary>
    [ComVisible(false)]
    public class GetFixationParameter : ByteUnion
    {
        public GetFixationParameter() : base(4u)
        {
        }

        public int MinDuration
        {
            get => 
                base.ReadInt16(0u);
            set => 
                base.WriteInt16(0u, (short) value);
        }

        public int MaxDispersion
        {
            get => 
                base.ReadInt16(2u);
            set => 
                base.WriteInt16(2u, (short) value);
        }
    }

    /// <summary>
    /// 12 bytes: an Int32 ID at 0 and a double at 4 to 11. The double sits on a 4-byte boundary
    /// rather than an 8-byte one, which the byte-offset accessors handle like any other offset.
    /// </summary>
    [ComVisible(false)]
    public class SetGeneralParameter : ByteUnion
    {
        public SetGeneralParameter() : base(12u)
        {
        }

        public int ID
        {
            get => 
                base.ReadInt32(0u);
            set => 
                base.WriteInt32(0u, value);
        }

        /// <summary>
        /// Starts right after ID, which ends at byte 3, so the two fields never overlap.
        /// </summary>
        public double Value
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(4u));
            }
            set
            {
                base.WriteInt64(4u, BitConverter.DoubleToInt64Bits(value));
            }
        }
    }

    /// <summary>
    /// The same layout as SetGeneralParameter.
    /// </summary>
    [ComVisible(false)]
    public class GetGeneralParameter : ByteUnion
    {
        public GetGeneralParameter() : base(12u)
        {
        }

        public int ID
        {
            get => 
                base.ReadInt32(0u);
            set => 
                base.WriteInt32(0u, value);
        }

        public double Value
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(4u));
            }
            set
            {
                base.WriteInt64(4u, BitConverter.DoubleToInt64Bits(value));
            }
        }
    }

    /// <summary>
    /// 24 bytes: three doubles at 0, 8 and 16, in X, Y, Z order.
    /// </summary>
    [ComVisible(false)]
    public class GetWorkingRange : ByteUnion
    {
        public GetWorkingRange() : base(24u)
        {
        }

        public double workingRangeX
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(0u));
            }
            set
            {
                base.WriteInt64(0u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double workingRangeY
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(8u));
            }
            set
            {
                base.WriteInt64(8u, BitConverter.DoubleToInt64Bits(value));
            }
        }

        public double workingRangeZ
        {
            get
            {
                return BitConverter.Int64BitsToDouble(base.ReadInt64(16u));
            }
            set
            {
                base.WriteInt64(16u, BitConverter.DoubleToInt64Bits(value));
            }
        }
    }

    /// <summary>
    /// 256 bytes: an Int32 byte count at 0 and text from 4. That leaves room for 252 bytes, which
    /// is 126 UTF-16 code units.
    /// </summary>
    [ComVisible(false)]
    public class GetTriggerStatus : ByteUnion
    {
        public GetTriggerStatus() : base(256u)
        {
        }

        /// <summary>
        /// Works like GeneralEvent.Data but starts 4 bytes earlier: the count is at 0 and the text
        /// at 4. A count below 0 or above 252 throws on read. Longer text throws on write after the
        /// count is stored.
        /// </summary>
        public string TriggerStatus
        {
            get
            {
                UnicodeEncoding encoding = new UnicodeEncoding();
                int length = base.ReadInt32(0u);
                byte[] bytes = base.ReadBytes(4u, (uint) length);
                return encoding.GetString(bytes, 0, bytes.Length);
            }
            set
            {
                UnicodeEncoding encoding = new UnicodeEncoding();
                base.WriteInt32(0u, encoding.GetByteCount(value));
                base.WriteBytes(4u, encoding.GetBytes(value));
            }
        }
    }
}
