/*
 * Defines the fixed 15-byte packet header: an 8-byte marker at offset 0, the packet type byte at
 * 8, a 16-bit command type at 9 and a 32-bit payload length at 11. The constructor stamps the
 * marker, and CheckHeaderFormat tests both the buffer size and that marker so that bad bytes can
 * be rejected before the other fields are read. CommandTypeEnum holds the numbers that pick the
 * payload class, such as StartCalibration or DataStreaming.
 */
using System;
using System.Runtime.InteropServices;

namespace Alea.Api
{
    [ComVisible(false)]
    public class Header :
        ByteUnion
    {
        public Header()
            : base(15)
        {
            // CheckHeaderFormat compares against this same literal, so the two values must stay
            // identical.
            this.MagicNumber = 7667478153898399430;
        }

        public PacketTypeEnum PacketType
        {
            get
            {
                return (PacketTypeEnum)this.ReadByte(8);
            }
            set
            {
                this.WriteByte(8, (byte)value);
            }
        }

        public CommandTypeEnum CommandType
        {
            get
            {
                // The cast does no checking, so a value such as 25, which has no name, comes back
                // as an unnamed CommandTypeEnum.
                return (CommandTypeEnum)this.ReadInt16(9);
            }
            set
            {
                this.WriteInt16(9, (Int16)value);
            }
        }

        public Int32 PayloadLength
        {
            get
            {
                return this.ReadInt32(11);
            }
            set
            {
                this.WriteInt32(11, value);
            }
        }

        /// <summary>
        /// This property is private, so callers can only set the marker through the constructor.
        /// </summary>
        private long MagicNumber
        {
            get
            {
                return this.ReadInt64(0);
            }
            set
            {
                this.WriteInt64(0, value);
            }
        }

        public bool CheckHeaderFormat()
        {
            // A buffer of any other size does not fit the layout, so it fails before the 8-byte
            // marker is read.
            if (_data.Length != 15)
            {
                return false;
            }

            if (this.MagicNumber != 7667478153898399430)
            {
                return false;
            }

            return true;
        }

        [ComVisible(false)]
        public enum PacketTypeEnum
        {
            /// <summary>
            /// Numbering starts at 1, so a zero byte at offset 8 matches no named packet type.
            /// </summary>
            Ack = 1,
            Command = 2,
            Error = 3,
            Streaming = 4,
        }

        [ComVisible(false)]
        public enum CommandTypeEnum
        {
            /// <summary>
            /// These numbers are written into the header as they stand, so renumbering any entry
            /// changes what is sent.
            /// </summary>
            ApplicationKey = 0,
            Version = 1,
            Error = 2,
            StartCalibration = 3,
            StopCalibration = 4,
            CalibrationStatusServer = 5,
            CalibrationStatusClient = 6,
            PerformCalibration = 7,
            SaveCalibration = 8,
            LoadCalibration = 9,
            CalibrationSize = 10,
            DataStreaming = 11,
            RawDataSample = 12,
            FixationEvent = 13,
            SaccadeEvent = 14,
            BlinkEvent = 15,
            NoEvent = 16,
            HeadMovement = 17,
            HeadRest = 18,
            ShowEyeTrackingStatus = 19,
            HideEyeTrackingStatus = 20,
            BlickfangEvent = 21,
            AddBlickfang = 22,
            ClearBlickfang = 23,
            Exit = 24,
            SetCorrectionPoint = 26,
            SetBlinkParameter = 27,
            GetBlinkParameter = 28,
            SetFixationParameter = 29,
            GetFixationParameter = 30,
            SetGeneralParameter = 31,
            GetGeneralParameter = 32,
            GeneralDataEvent = 33,
            GetWorkingRange = 34,
            UpdateEyeDisplay = 35,
            EyeGestureEvent = 36,
            StatusStreaming = 37,
            GetTriggerStatus = 38,
            LoadAlphabet = 39,
            UpdateEyeDisplayImage = 40,
            DesktopEvent = 41,
            CalibrationResult = 42,
            ClientDisconnect = 43,
            MonitorOff = 44,
            CalibrationResultEx = 45,
            SystemMessage = 46,
            EyeStatusEvent = 47,
            TriggerMessage = 48,
            RecordData = 49
        }
    }
}
