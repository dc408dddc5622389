/*
 * Defines fixed-size binary payloads for eye-tracker messages, plus EtPacket, which pairs a Header
 * with one payload chosen by command type. Each payload class passes its total byte size to the
 * ByteUnion base constructor. Its properties read and write fields at fixed byte offsets in that
 * buffer, with no padding between fields. Strings are stored as a length prefix followed by the
 * encoded bytes. A caller first runs EtPacket.CreatePayload with a command. That builds the
 * matching payload and copies the command and the payload's byte length into the header. After
 * that, only the one typed accessor that matches the payload's class returns non-null.
 */
using System;
using System.Text;

namespace Alea.Api
{
    /// <summary>
    /// Packed layout: five single bytes at 0–4, three doubles at 5, 13 and 21, a flag at 29, a
    /// counted ASCII string at 30–285, and a short at 286.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class UpdateEyeDisplay : ByteUnion
    {
        /// <summary>
        /// 288 is the end of the last field: TimingStatus starts at 286 and takes 2 bytes.
        /// </summary>
        public UpdateEyeDisplay()
            : base(288)
        {

        }

        /// <summary>
        /// Byte 0 is cast straight to the enum with no check, so a byte such as 9 still comes back
        /// as an enum value with no named member.
        /// </summary>
        public EyeDisplayTypeEventEnum Type
        {
            get { return (EyeDisplayTypeEventEnum)base.ReadByte(0); }
            set { base.WriteByte(0, (byte)value); }
        }

        public byte EyeStatusLeft
        {
            get { return base.ReadByte(1); }
            set { base.WriteByte(1, value); }
        }
        public byte EyeStatusRight
        {
            get { return base.ReadByte(2); }
            set { base.WriteByte(2, value); }
        }
        public byte TrackingType
        {
            get { return base.ReadByte(3); }
            set { base.WriteByte(3, value); }
        }
        public byte CalibrationType
        {
            get { return base.ReadByte(4); }
            set { base.WriteByte(4, value); }
        }
        /// <summary>
        /// Doubles are kept as their raw 64-bit pattern via DoubleToInt64Bits, so NaN and negative
        /// zero round-trip bit for bit. The three coordinates follow byte 4 directly, so they sit
        /// at odd offsets 5, 13 and 21 rather than on 8-byte boundaries.
        /// </summary>
        public double HeadPositionX
        {
            get { return BitConverter.Int64BitsToDouble(base.ReadInt64(5)); }
            set { base.WriteInt64(5, BitConverter.DoubleToInt64Bits(value)); }
        }
        public double HeadPositionY
        {
            get { return BitConverter.Int64BitsToDouble(base.ReadInt64(13)); }
            set { base.WriteInt64(13, BitConverter.DoubleToInt64Bits(value)); }
        }
        public double HeadPositionZ
        {
            get { return BitConverter.Int64BitsToDouble(base.ReadInt64(21)); }
            set { base.WriteInt64(21, BitConverter.DoubleToInt64Bits(value)); }
        }
        /// <summary>
        /// Reads true only when byte 29 is exactly 1; any other nonzero byte reads as false. The
        /// setter only ever writes 0 or 1.
        /// </summary>
        public bool RecordingActive
        {
            get { return base.ReadByte(29) == 1; }
            set { base.WriteByte(29, (byte)(value ? 1 : 0)); }
        }
        /// <summary>
        /// Stored as a one-byte length at 30 followed by ASCII bytes from 31. A full 255 bytes
        /// would end at 285, just before TimingStatus at 286.
        /// </summary>
        public string TriggerStatus
        {
            get
            {
                System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                // The length is a single byte, so a stored string spans 0 to 255 characters.
                int length = base.ReadByte(30);
                // Decodes exactly length bytes from offset 31. For example, a length of 3 reads
                // bytes 31, 32 and 33.
                return encoding.GetString(base.ReadBytes(31, (uint)length),0, length);
            }
            set { 
                System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                // Stores the character count. ASCIIEncoding emits one byte per character, with
                // non-ASCII characters replaced by '?', so this count matches the number of bytes
                // written next. A null value throws here, before anything is written.
                base.WriteByte(30, (byte)value.Length);
                base.WriteBytes(31, encoding.GetBytes(value));
            }
        }
        /// <summary>
        /// The last field in the buffer, occupying bytes 286 and 287.
        /// </summary>
        public short TimingStatus
        {
            get { return base.ReadInt16(286); }
            set { base.WriteInt16(286, value); }
        }
     
        /// <summary>
        /// Values for the Type property in byte 0. They are a single byte on the wire even though
        /// the enum's underlying type is int.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public enum EyeDisplayTypeEventEnum
        {
            UpdateEyeStatus = 0,
            UpdateHeadPosition = 1,
            UpdateNoData = 2,
            UpdateTriggerStatus = 3,
            UpdateTimingStatus = 4
        }
    }

    /// <summary>
    /// One flag byte followed by a fixed 20800-byte block, giving 20801 bytes in total.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class UpdateEyeDisplayImage : ByteUnion
    {
        public UpdateEyeDisplayImage()
            :base(20801)
        {
        }

        /// <summary>
        /// True only when byte 0 equals 1.
        /// </summary>
        public bool IsEmpty
        {
            get { return base.ReadByte(0) == 1; }
            set { base.WriteByte(0, (byte)(value?1:0)); }
        }
        /// <summary>
        /// The getter always asks for the full 20800 bytes from offset 1. The setter writes however
        /// many bytes it is given, starting at offset 1.
        /// </summary>
        public byte[] Image
        {
            get { return base.ReadBytes(1, 20800); }
            set { base.WriteBytes(1, value); }
        }
    }

    /// <summary>
    /// A four-byte length at 0, then UTF-16 text from offset 4. This leaves 1020 bytes, or 510
    /// UTF-16 code units, for the text.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EyeGestureEvent : ByteUnion
    {
        public EyeGestureEvent()
            : base(1024)
        {
        }

        /// <summary>
        /// UnicodeEncoding defaults to little-endian UTF-16, and GetBytes adds no byte-order mark.
        /// For example, "Blink" is stored as the count 10 at offset 0, then 10 bytes at offsets
        /// 4–13.
        /// </summary>
        public string Action
        {
            get
            {
                System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
                // Unlike the ASCII field above, this prefix counts bytes, not characters. It is
                // read as a signed int and then cast to uint for ReadBytes.
                int length = ReadInt32(0);
                byte[] bytes = ReadBytes(4, (uint)length);
                return encoding.GetString(bytes, 0, bytes.Length);
            }
            set
            {
                System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
                // GetByteCount and GetBytes use the same encoding, so the prefix always equals the
                // number of bytes written at offset 4.
                WriteInt32(0, encoding.GetByteCount(value));
                WriteBytes(4, encoding.GetBytes(value));
            }
        }
    }

    /// <summary>
    /// A one-byte payload holding a streaming mode.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class StatusStreaming : ByteUnion
    {
        public StatusStreaming()
            : base(1)
        {

        }

        /// <summary>
        /// Kept as a raw byte. StreamingTypeEnum values must be cast to byte before assigning them.
        /// </summary>
        public byte StreamingType
        {
            get { return base.ReadByte(0); }
            set { base.WriteByte(0, value); }
        }

        /// <summary>
        /// Named values for StreamingType. The property itself accepts any byte.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public enum StreamingTypeEnum
        {
            Disable = 0,
            HeadDisplay = 1
        }
    }

    /// <summary>
    /// Same layout as EyeGestureEvent: a byte-count prefix at 0 and UTF-16 text from 4, within 1024
    /// bytes.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class LoadAlphabet : ByteUnion
    {
        public LoadAlphabet()
            : base(1024)
        {

        }

        public string AlphabetName
        {
            get
            {
                System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
                int length = ReadInt32(0);
                byte[] bytes = ReadBytes(4, (uint)length);
                return encoding.GetString(bytes, 0, bytes.Length);
            }
            set
            {
                System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
                WriteInt32(0, encoding.GetByteCount(value));
                WriteBytes(4, encoding.GetBytes(value));
            }
        }
    }

    /// <summary>
    /// A timestamp at 0, an int type at 8, a byte-count prefix at 12, and UTF-16 text from 16. The
    /// 1032-byte size leaves 1016 bytes, or 508 UTF-16 code units, for the text.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DesktopEvent : ByteUnion
    {
        public DesktopEvent()
            :base(1032)
        {

        }

        /// <summary>
        /// A raw 64-bit value. No unit or epoch is applied here.
        /// </summary>
        public long Timestamp
        {
            get { return ReadInt64(0); }
            set { WriteInt64(0, value); }
        }

        /// <summary>
        /// Stored as a four-byte int at offset 8 and cast back to the enum without validation.
        /// </summary>
        public DesktopEventEnum Type
        {
            get { return (DesktopEventEnum)ReadInt32(8); }
            set { WriteInt32(8, (int)value); }
        }

        /// <summary>
        /// Prefix and text work as in EyeGestureEvent.Action, but are shifted to offsets 12 and 16
        /// so they sit after the timestamp and type.
        /// </summary>
        public string Parameter
        {
            get
            {
                System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
                int length = ReadInt32(12);
                byte[] bytes = ReadBytes(16, (uint)length);
                return encoding.GetString(bytes, 0, bytes.Length);
            }
            set
            {
                System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
                WriteInt32(12, encoding.GetByteCount(value));
                WriteBytes(16, encoding.GetBytes(value));
            }
        }


        /// <summary>
        /// Only one member exists, so 0 is the only named value that Type can hold.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public enum DesktopEventEnum
        {
            DesktopRequestKeyboard = 0
        }
    }

    /// <summary>
    /// A one-byte payload with no accessors, so this class never writes its byte.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ClientDisconnect : ByteUnion
    {
        public ClientDisconnect()
            :base(1)
        {

        }
    }

    /// <summary>
    /// Like ClientDisconnect: one byte with no fields of its own.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MonitorOff : ByteUnion
    {
        public MonitorOff()
            :base(1)
        {

        }
    }

    /// <summary>
    /// 32 points of two shorts each, so 32 × 2 × 2 = 128 bytes. Left-eye points fill 0–63 and
    /// right-eye points fill 64–127. Point n of the left eye starts at (n−1)×4; point n of the
    /// right eye starts at 64+(n−1)×4.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CalibrationResultEx : ByteUnion
    {
        public CalibrationResultEx()
            :base(128)
        {
        }

        /// <summary>
        /// Each getter builds a new two-element array from the stored shorts. Changing that array's
        /// elements does not change the buffer; assign the property to write.
        /// </summary>
        public int[] P1Left
        {
            get { return new int[] { ReadInt16(0), ReadInt16(2) }; }
            // The setter needs at least two elements, or indexing throws. Each int is cast to
            // short without a check, so only the low 16 bits survive. For example, 40000 is stored
            // and read back as −25536.
            set { WriteInt16(0, (short)value[0]); WriteInt16(2, (short)value[1]); }
        }
        public int[] P2Left
        {
            get { return new int[] { ReadInt16(4), ReadInt16(6) }; }
            set { WriteInt16(4, (short)value[0]); WriteInt16(6, (short)value[1]); }
        }
        public int[] P3Left
        {
            get { return new int[] { ReadInt16(8), ReadInt16(10) }; }
            set { WriteInt16(8, (short)value[0]); WriteInt16(10, (short)value[1]); }
        }
        public int[] P4Left
        {
            get { return new int[] { ReadInt16(12), ReadInt16(14) }; }
            set { WriteInt16(12, (short)value[0]); WriteInt16(14, (short)value[1]); }
        }
        public int[] P5Left
        {
            get { return new int[] { ReadInt16(16), ReadInt16(18) }; }
            set { WriteInt16(16, (short)value[0]); WriteInt16(18, (short)value[1]); }
        }
        public int[] P6Left
        {
            get { return new int[] { ReadInt16(20), ReadInt16(22) }; }
            set { WriteInt16(20, (short)value[0]); WriteInt16(22, (short)value[1]); }
        }
        public int[] P7Left
        {
            get { return new int[] { ReadInt16(24), ReadInt16(26) }; }
            set { WriteInt16(24, (short)value[0]); WriteInt16(26, (short)value[1]); }
        }
        public int[] P8Left
        {
            get { return new int[] { ReadInt16(28), ReadInt16(30) }; }
            set { WriteInt16(28, (short)value[0]); WriteInt16(30, (short)value[1]); }
        }
        public int[] P9Left
        {
            get { return new int[] { ReadInt16(32), ReadInt16(34) }; }
            set { WriteInt16(32, (short)value[0]); WriteInt16(34, (short)value[1]); }
        }
        public int[] P10Left
        {
            get { return new int[] { ReadInt16(36), ReadInt16(38) }; }
            set { WriteInt16(36, (short)value[0]); WriteInt16(38, (short)value[1]); }
        }
        public int[] P11Left
        {
            get { return new int[] { ReadInt16(40), ReadInt16(42) }; }
            set { WriteInt16(40, (short)value[0]); WriteInt16(42, (short)value[1]); }
        }
        public int[] P12Left
        {
            get { return new int[] { ReadInt16(44), ReadInt16(46) }; }
            set { WriteInt16(44, (short)value[0]); WriteInt16(46, (short)value[1]); }
        }
        public int[] P13Left
        {
            get { return new int[] { ReadInt16(48), ReadInt16(50) }; }
            set { WriteInt16(48, (short)value[0]); WriteInt16(50, (short)value[1]); }
        }
        public int[] P14Left
        {
            get { return new int[] { ReadInt16(52), ReadInt16(54) }; }
            set { WriteInt16(52, (short)value[0]); WriteInt16(54, (short)value[1]); }
        }
        public int[] P15Left
        {
            get { return new int[] { ReadInt16(56), ReadInt16(58) }; }
            set { WriteInt16(56, (short)value[0]); WriteInt16(58, (short)value[1]); }
        }
        public int[] P16Left
        {
            get { return new int[] { ReadInt16(60), ReadInt16(62) }; }
            set { WriteInt16(60, (short)value[0]); WriteInt16(62, (short)value[1]); }
        }
        /// <summary>
        /// Right-eye points continue at offset 64, right after P16Left ends at 63. For example,
        /// P3Right uses 64+2×4 = 72 and 74.
        /// </summary>
        public int[] P1Right
        {
            get { return new int[] { ReadInt16(64), ReadInt16(66) }; }
            set { WriteInt16(64, (short)value[0]); WriteInt16(66, (short)value[1]); }
        }
        public int[] P2Right
        {
            get { return new int[] { ReadInt16(68), ReadInt16(70) }; }
            set { WriteInt16(68, (short)value[0]); WriteInt16(70, (short)value[1]); }
        }
        public int[] P3Right
        {
            get { return new int[] { ReadInt16(72), ReadInt16(74) }; }
            set { WriteInt16(72, (short)value[0]); WriteInt16(74, (short)value[1]); }
        }
        public int[] P4Right
        {
            get { return new int[] { ReadInt16(76), ReadInt16(78) }; }
            set { WriteInt16(76, (short)value[0]); WriteInt16(78, (short)value[1]); }
        }
        public int[] P5Right
        {
            get { return new int[] { ReadInt16(80), ReadInt16(82) }; }
            set { WriteInt16(80, (short)value[0]); WriteInt16(82, (short)value[1]); }
        }
        public int[] P6Right
        {
            get { return new int[] { ReadInt16(84), ReadInt16(86) }; }
            set { WriteInt16(84, (short)value[0]); WriteInt16(86, (short)value[1]); }
        }
        public int[] P7Right
        {
            get { return new int[] { ReadInt16(88), ReadInt16(90) }; }
            set { WriteInt16(88, (short)value[0]); WriteInt16(90, (short)value[1]); }
        }
        public int[] P8Right
        {
            get { return new int[] { ReadInt16(92), ReadInt16(94) }; }
            set { WriteInt16(92, (short)value[0]); WriteInt16(94, (short)value[1]); }
        }
        public int[] P9Right
        {
            get { return new int[] { ReadInt16(96), ReadInt16(98) }; }
            set { WriteInt16(96, (short)value[0]); WriteInt16(98, (short)value[1]); }
        }
        public int[] P10Right
        {
            get { return new int[] { ReadInt16(100), ReadInt16(102) }; }
            set { WriteInt16(100, (short)value[0]); WriteInt16(102, (short)value[1]); }
        }
        public int[] P11Right
        {
            get { return new int[] { ReadInt16(104), ReadInt16(106) }; }
            set { WriteInt16(104, (short)value[0]); WriteInt16(106, (short)value[1]); }
        }
        public int[] P12Right
        {
            get { return new int[] { ReadInt16(108), ReadInt16(110) }; }
            set { WriteInt16(108, (short)value[0]); WriteInt16(110, (short)value[1]); }
        }
        public int[] P13Right
        {
            get { return new int[] { ReadInt16(112), ReadInt16(114) }; }
            set { WriteInt16(112, (short)value[0]); WriteInt16(114, (short)value[1]); }
        }
        public int[] P14Right
        {
            get { return new int[] { ReadInt16(116), ReadInt16(118) }; }
            set { WriteInt16(116, (short)value[0]); WriteInt16(118, (short)value[1]); }
        }
        public int[] P15Right
        {
            get { return new int[] { ReadInt16(120), ReadInt16(122) }; }
            set { WriteInt16(120, (short)value[0]); WriteInt16(122, (short)value[1]); }
        }
        public int[] P16Right
        {
            get { return new int[] { ReadInt16(124), ReadInt16(126) }; }
            set { WriteInt16(124, (short)value[0]); WriteInt16(126, (short)value[1]); }
        }
    }

    /// <summary>
    /// A single four-byte int at offset 0.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SystemMessage : ByteUnion
    {
        public SystemMessage()
            :base(4)
        {
        }

        public int MessageID
        {
            get { return ReadInt32(0); }
            set { WriteInt32(0, value); }
        }
    }

    /// <summary>
    /// Six doubles, three per eye, at 8-byte steps from 0 to 40, totalling 48 bytes. Each is stored
    /// as its raw bit pattern.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EyePosition : ByteUnion
    {
        public EyePosition()
            :base(48)
        {
        }
        public double LeftEyeX
        {
            get { return BitConverter.Int64BitsToDouble(base.ReadInt64(0)); }
            set { base.WriteInt64(0, BitConverter.DoubleToInt64Bits(value)); }
        }
        public double LeftEyeY
        {
            get { return BitConverter.Int64BitsToDouble(base.ReadInt64(8)); }
            set { base.WriteInt64(8, BitConverter.DoubleToInt64Bits(value)); }
        }
        public double LeftEyeZ
        {
            get { return BitConverter.Int64BitsToDouble(base.ReadInt64(16)); }
            set { base.WriteInt64(16, BitConverter.DoubleToInt64Bits(value)); }
        }
        public double RightEyeX
        {
            get { return BitConverter.Int64BitsToDouble(base.ReadInt64(24)); }
            set { base.WriteInt64(24, BitConverter.DoubleToInt64Bits(value)); }
        }
        public double RightEyeY
        {
            get { return BitConverter.Int64BitsToDouble(base.ReadInt64(32)); }
            set { base.WriteInt64(32, BitConverter.DoubleToInt64Bits(value)); }
        }
        public double RightEyeZ
        {
            get { return BitConverter.Int64BitsToDouble(base.ReadInt64(40)); }
            set { base.WriteInt64(40, BitConverter.DoubleToInt64Bits(value)); }
        }
    }

    /// <summary>
    /// Same counted UTF-16 layout as EyeGestureEvent, but with 2048 bytes. That leaves 2044 bytes,
    /// or 1022 UTF-16 code units, after the prefix.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SendTrigger : ByteUnion
    {
        public SendTrigger()
            :base(2048)
        {
        }

        public string Message
        {
            get
            {
                System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
                int length = ReadInt32(0);
                byte[] bytes = ReadBytes(4, (uint)length);
                return encoding.GetString(bytes, 0, bytes.Length);
            }
            set
            {
                System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
                WriteInt32(0, encoding.GetByteCount(value));
                WriteBytes(4, encoding.GetBytes(value));
            }
        }
    }

    /// <summary>
    /// One byte. Start reads true only when that byte is 1.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class RecordData : ByteUnion
    {
        public RecordData()
            :base(1)
        {
        }

        public bool Start
        {
            get { return ReadByte(0) == 1; }
            set { WriteByte(0, (byte)(value?1:0)); }
        }
    }


    /// <summary>
    /// Holds a header and at most one payload. The payload is chosen by CreatePayload and reached
    /// either through Payload or through a typed accessor.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EtPacket
    {
        /// <summary>
        /// Created along with the packet and kept for its lifetime. Each successful CreatePayload
        /// overwrites its command and length fields.
        /// </summary>
        private Header _packetHeader = new Header();
        /// <summary>
        /// Null until CreatePayload succeeds. It is replaced on each later successful call.
        /// </summary>
        private ByteUnion _payload;

        /// <summary>
        /// Maps a command to a freshly built payload object. It returns true after updating the
        /// header, or false for a command with no case, in which case the existing payload and
        /// header stay unchanged.
        /// </summary>
        public bool CreatePayload(Header.CommandTypeEnum command)
        {
            switch (command)
            {
                case Header.CommandTypeEnum.ApplicationKey: _payload = new ApplicationKey(); break;
                case Header.CommandTypeEnum.Version: _payload = new Version(); break;
                case Header.CommandTypeEnum.StartCalibration: _payload = new StartCalibration(); break;
                case Header.CommandTypeEnum.Error: _payload = new Error(); break;
                case Header.CommandTypeEnum.StopCalibration: _payload = new StopCalibration(); break;
                case Header.CommandTypeEnum.CalibrationStatusServer: _payload = new CalibrationStatusServer(); break;
                case Header.CommandTypeEnum.CalibrationStatusClient: _payload = new CalibrationStatusClient(); break;
                case Header.CommandTypeEnum.PerformCalibration: _payload = new PerformCalibration(); break;
                case Header.CommandTypeEnum.LoadCalibration: _payload = new LoadCalibration(); break;
                case Header.CommandTypeEnum.SaveCalibration: _payload = new SaveCalibration(); break;
                case Header.CommandTypeEnum.CalibrationSize: _payload = new CalibrationSize(); break;
                case Header.CommandTypeEnum.DataStreaming: _payload = new DataStreaming(); break;
                case Header.CommandTypeEnum.RawDataSample: _payload = new RawDataSample(); break;
                case Header.CommandTypeEnum.FixationEvent: _payload = new FixationEvent(); break;
                case Header.CommandTypeEnum.SaccadeEvent: _payload = new SaccadeEvent(); break;
                case Header.CommandTypeEnum.BlinkEvent: _payload = new BlinkEvent(); break;
                case Header.CommandTypeEnum.NoEvent: _payload = new NoEvent(); break;
                // Several commands map to classes with different names. ShowEyeTrackingStatus maps
                // to ShowStatusWindow, Exit to QuitServer, GeneralDataEvent to GeneralEvent,
                // EyeStatusEvent to EyePosition, and TriggerMessage to SendTrigger.
                case Header.CommandTypeEnum.ShowEyeTrackingStatus: _payload = new ShowStatusWindow(); break;
                case Header.CommandTypeEnum.HideEyeTrackingStatus: _payload = new HideStatusWindow(); break;
                case Header.CommandTypeEnum.AddBlickfang: _payload = new AddBlickfang(); break;
                case Header.CommandTypeEnum.ClearBlickfang: _payload = new ClearBlickfang(); break;
                case Header.CommandTypeEnum.BlickfangEvent: _payload = new BlickfangEvent(); break;
                case Header.CommandTypeEnum.Exit: _payload = new QuitServer(); break;
                case Header.CommandTypeEnum.SetCorrectionPoint: _payload = new SetCorrectionPoint(); break;
                case Header.CommandTypeEnum.SetBlinkParameter: _payload = new SetBlinkParameter(); break;
                case Header.CommandTypeEnum.GetBlinkParameter: _payload = new GetBlinkParameter(); break;
                case Header.CommandTypeEnum.SetFixationParameter: _payload = new SetFixationParameter(); break;
                case Header.CommandTypeEnum.GetFixationParameter: _payload = new GetFixationParameter(); break;
                case Header.CommandTypeEnum.SetGeneralParameter: _payload = new SetGeneralParameter(); break;
                case Header.CommandTypeEnum.GetGeneralParameter: _payload = new GetGeneralParameter(); break;
                case Header.CommandTypeEnum.GeneralDataEvent: _payload = new GeneralEvent(); break;
                case Header.CommandTypeEnum.GetWorkingRange: _payload = new GetWorkingRange(); break;
                case Header.CommandTypeEnum.UpdateEyeDisplay: _payload = new UpdateEyeDisplay(); break;
                case Header.CommandTypeEnum.EyeGestureEvent: _payload = new EyeGestureEvent(); break;
                case Header.CommandTypeEnum.StatusStreaming: _payload = new StatusStreaming(); break;
                case Header.CommandTypeEnum.GetTriggerStatus: _payload = new GetTriggerStatus(); break;
                case Header.CommandTypeEnum.LoadAlphabet: _payload = new LoadAlphabet(); break;
                case Header.CommandTypeEnum.UpdateEyeDisplayImage: _payload = new UpdateEyeDisplayImage(); break;
                case Header.CommandTypeEnum.DesktopEvent: _payload = new DesktopEvent(); break;
                case Header.CommandTypeEnum.CalibrationResult: _payload = new CalibrationResult(); break;
                case Header.CommandTypeEnum.ClientDisconnect: _payload = new ClientDisconnect(); break;
                case Header.CommandTypeEnum.MonitorOff: _payload = new MonitorOff(); break;
                case Header.CommandTypeEnum.CalibrationResultEx: _payload = new CalibrationResultEx(); break;
                case Header.CommandTypeEnum.SystemMessage: _payload = new SystemMessage(); break;
                case Header.CommandTypeEnum.EyeStatusEvent: _payload = new EyePosition(); break;
                case Header.CommandTypeEnum.TriggerMessage: _payload = new SendTrigger(); break;
                case Header.CommandTypeEnum.RecordData: _payload = new RecordData(); break;
                // Returns before touching the header, so a failed call leaves the packet
                // describing its previous command, if it had one.
                default: return false;
            }
            _packetHeader.CommandType = command;
            // The length comes from the payload's buffer size, not from how much text it holds.
            // For example, UpdateEyeDisplay always reports 288 bytes.
            _packetHeader.PayloadLength = _payload.DataBytes.Length;
            return true;
        }

        /// <summary>
        /// The same Header instance is returned on every call, so changes made through it change
        /// this packet.
        /// </summary>
        public Header Header
        {
            get { return _packetHeader;}
        }

        /// <summary>
        /// Null until CreatePayload has succeeded. Otherwise it is the payload instance, typed only
        /// as its base class.
        /// </summary>
        public ByteUnion Payload
        {
            get { return _payload; }
        }

        /// <summary>
        /// Each typed accessor uses an 'as' cast. It returns null when no payload exists or when
        /// the payload is of another class, so callers must check for null.
        /// </summary>
        public ApplicationKey ApplicationKey
        {
            get { return _payload as ApplicationKey; }
        }
        public Version Version
        {
            get { return _payload as Version; }
        }
        public StartCalibration StartCalibration
        {
            get { return _payload as StartCalibration; }
        }
        public StopCalibration StopCalibration
        {
            get { return _payload as StopCalibration; }
        }
        public Error Error
        {
            get { return _payload as Error; }
        }
        public CalibrationStatusServer CalibrationStatusServer
        {
            get { return _payload as CalibrationStatusServer; }
        }
        public CalibrationStatusClient CalibrationStatusClient
        {
            get { return _payload as CalibrationStatusClient; }
        }
        public PerformCalibration PerformCalibration
        {
            get { return _payload as PerformCalibration; }
        }
        public SaveCalibration SaveCalibration
        {
            get { return _payload as SaveCalibration; }
        }
        public LoadCalibration LoadCalibration
        {
            get { return _payload as LoadCalibration; }
        }
        public CalibrationSize CalibrationSize
        {
            get { return _payload as CalibrationSize; }
        }
        public DataStreaming DataStreaming
        {
            get { return _payload as DataStreaming; }
        }
        public RawDataSample RawDataSample
        {
            get { return _payload as RawDataSample; }
        }
        public FixationEvent FixationEvent
        {
            get { return _payload as FixationEvent; }
        }
        public SaccadeEvent SaccadeEvent
        {
            get { return _payload as SaccadeEvent; }
        }
        public BlinkEvent BlinkEvent
        {
            get { return _payload as BlinkEvent; }
        }
        public NoEvent NoEvent
        {
            get { return _payload as NoEvent; }
        }
        public BlickfangEvent BlickfangEvent
        {
            get { return _payload as BlickfangEvent; }
        }
        public AddBlickfang AddBlickfang
        {
            get { return _payload as AddBlickfang; }
        }
        public ClearBlickfang ClearBlickfang
        {
            get { return _payload as ClearBlickfang; }
        }
        /// <summary>
        /// Filled by the ShowEyeTrackingStatus command, not by a command with this name.
        /// </summary>
        public ShowStatusWindow ShowStatusWindow
        {
            get { return _payload as ShowStatusWindow; }
        }
        public HideStatusWindow HideStatusWindow
        {
            get { return _payload as HideStatusWindow; }
        }
        /// <summary>
        /// Filled by the Exit command.
        /// </summary>
        public QuitServer QuitServer
        {
            get { return _payload as QuitServer; }
        }
        public SetCorrectionPoint SetCorrectionPoint
        {
            get { return _payload as SetCorrectionPoint; }
        }
        public SetBlinkParameter SetBlinkParameter
        {
            get { return _payload as SetBlinkParameter; }
        }
        public GetBlinkParameter GetBlinkParameter
        {
            get { return _payload as GetBlinkParameter; }
        }
        public SetFixationParameter SetFixationParameter
        {
            get { return _payload as SetFixationParameter; }
        }
        public GetFixationParameter GetFixationParameter
        {
            get { return _payload as GetFixationParameter; }
        }
        public SetGeneralParameter SetGeneralParameter
        {
            get { return _payload as SetGeneralParameter; }
        }
        public GetGeneralParameter GetGeneralParameter
        {
            get { return _payload as GetGeneralParameter; }
        }
        /// <summary>
        /// Filled by the GeneralDataEvent command.
        /// </summary>
        public GeneralEvent GeneralEvent
        {
            get { return _payload as GeneralEvent; }
        }
        public GetWorkingRange GetWorkingRange
        {
            get { return _payload as GetWorkingRange; }
        }
        public UpdateEyeDisplay UpdateEyeDisplay
        {
            get { return _payload as UpdateEyeDisplay; }
        }
        public EyeGestureEvent EyeGestureEvent
        {
            get { return _payload as EyeGestureEvent; }
        }
        public StatusStreaming StatusStreaming
        {
            get { return _payload as StatusStreaming; }
        }
        public GetTriggerStatus GetTriggerStatus
        {
            get { return _payload as GetTriggerStatus; }
        }
        public LoadAlphabet LoadAlphabet
        {
            get { return _payload as LoadAlphabet; }
        }
        public UpdateEyeDisplayImage UpdateEyeDisplayImage
        {
            get { return _payload as UpdateEyeDisplayImage; }
        }
        public DesktopEvent DesktopEvent
        {
            get { return _payload as DesktopEvent; }
        }
        public CalibrationResult CalibrationResult
        {
            get { return _payload as CalibrationResult; }
        }
        public ClientDisconnect ClientDisconnect
        {
            get { return _payload as ClientDisconnect; }
        }
        public MonitorOff MonitorOff
        {
            get { return _payload as MonitorOff; }
        }
        /// <summary>
        /// Non-null after CreatePayload with CalibrationResultEx, which is a different class from
        /// CalibrationResult above.
        /// </summary>
        public CalibrationResultEx CalibrationResultEx
        {
            get { return _payload as CalibrationResultEx; }
        }
        public SystemMessage SystemMessage
        {
            get { return _payload as SystemMessage; }

        }
        /// <summary>
        /// Filled by the EyeStatusEvent command, whose payload is the six-double EyePosition
        /// layout.
        /// </summary>
        public EyePosition EyePosition
        {
            get { return _payload as EyePosition; }
        }
        /// <summary>
        /// Filled by the TriggerMessage command.
        /// </summary>
        public SendTrigger SendTrigger
        {
            get { return _payload as SendTrigger; }
        }
        /// <summary>
        /// Filled by the RecordData command.
        /// </summary>
        public RecordData RecordData
        {
            get { return _payload as RecordData; }
        }
    }
}
