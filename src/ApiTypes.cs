using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Alea.Api
{
    #region commands

    /// <summary>
    /// Used by server to request or acknowledge a device
    /// </summary>
    [ComVisible(false)]
    public class ApplicationKey : ByteUnion
    {
        public string Key
        {
            get
            {
                ASCIIEncoding ascii = new ASCIIEncoding();
                Int32 l = ReadByte(0);
                return ascii.GetString(ReadBytes(1, (UInt32)l), 0, l);
            }
            set
            {
                ASCIIEncoding ascii = new ASCIIEncoding();
                WriteByte(0, (byte)value.Length);
                WriteBytes(1, ascii.GetBytes(value));
            }
        }

        public ApplicationKey()
            : base(256)
        {
        }
    }

    [ComVisible(false)]
    public class Version :
        ByteUnion
    {
        public int Major
        {
            get
            {
                return this.ReadByte(0);
            }
            set
            {
                this.WriteByte(0, (byte)value);
            }
        }

        public int Minor
        {
            get
            {
                return this.ReadByte(1);
            }
            set
            {
                this.WriteByte(1, (byte)value);
            }
        }

        [ComVisible(false)]
        public DeviceTypeEnum DeviceType
        {
            get
            {
                return (DeviceTypeEnum)this.ReadByte(2);
            }
            set
            {
                this.WriteByte(2, (byte)value);
            }
        }

        public int Build
        {
            get
            {
                return this.ReadInt32(3);
            }
            set
            {
                this.WriteInt32(3, value);
            }
        }

        /// <summary>
        /// This enum represents hardware type of device (if device has multiple hardware types): 
        /// *** ***DO NOT CHANGE DEVICE TYPE order and definition!!! *** ***
        /// </summary>
        [ComVisible(false)]
        public enum DeviceTypeEnum
        {
            [StringValue("IG30")]
            IG30,
            [StringValue("IG15")]
            IG15,
            [StringValue("AVI")]
            AVI,
            [StringValue("MOUSE")]
            MOUSE,
            [StringValue("IG40")]
            IG40,
        }

        public Version()
            : base(7)
        {
        }
    }

    /// <summary>
    /// This enum licensing error type: 
    /// *** ***DO NOT CHANGE ERROR TYPE order and definition!!! *** ***
    /// </summary>
    [ComVisible(false)]
    public class Error : ByteUnion
    {
        public ErrorTypeEnum ErrorType
        {
            get
            {
                return (ErrorTypeEnum)this.ReadByte(0);
            }
            set
            {
                this.WriteByte(0, (byte)value);
            }
        }

        [ComVisible(false)]
        public enum ErrorTypeEnum
        {
            CameraUnplugged,
            LicenseError,
        }

        public Error()
            : base(1)
        {
        }
    }

    #endregion commands

    #region calibration

    /// <summary>
    /// This command opens calibration window, and try to start calibration,
    /// Results are based on NumberOfPoints, each number is form row and column perspective
    /// see diagram below:   
    ///     |             4             |
    ///     |             2             |                   
    ///     |1             b           3|
    ///     |             5             |
    ///     |             6             |
    /// 1 – Central point
    /// 2 – Central point – up 
    /// 3 – Central point – right 
    /// 5 – Central point – down 
    /// 6 – Central point – left 
    /// b – top left
    /// c – top right
    /// d – down left
    /// e – down right
    /// EyeType: Specifies on which eye the calibration has to be executed: 
    /// Binocular - Calibrates both eyes
    /// CalibrateLeft - Calibrates left eye only (in Darwin version the right eye will also be calibrated)
    /// CalibrateRight - Calibrates right eye only (in Darwin version the left eye will also be calibrated)
    /// CalibrateLeftOnly - Calibrates left eye only, skip right (available only in Darwin version)
    /// CalibrateRightOnly - Calibrates right eye only, skip left (available only in Darwin version)
    /// </summary>
    [ComVisible(false)]
    public class StartCalibration : ByteUnion
    {
        public int NumberOfPoints
        {
            get
            {
                return this.ReadByte(0);
            }
            set
            {
                this.WriteByte(0, (byte)value);
            }
        }

        public Boolean RandomizePoints
        {
            get
            {
                return this.ReadByte(1) == 1;
            }
            set
            {
                this.WriteByte(1, (byte)(value ? 1 : 0));
            }
        }

        [ComVisible(false)]
        public enum EyeTypeEnum
        {
            Binocular,
            CalibrateLeft,
            CalibrateRight,
            CalibrateLeftOnly,
            CalibrateRightOnly,
        }

        public EyeTypeEnum EyeType
        {
            get
            {
                return (EyeTypeEnum)this.ReadByte(2);
            }
            set
            {
                this.WriteByte(2, (byte)value);
            }
        }

        public Boolean Improvement
        {
            get
            {
                return this.ReadByte(3) == 1;
            }
            set
            {
                this.WriteByte(3, (byte)(value ? 1 : 0));
            }
        }


        public Boolean SkipBadPoints
        {
            get
            {
                return this.ReadByte(4) == 1;
            }
            set
            {
                this.WriteByte(4, (byte)(value ? 1 : 0));
            }
        }

        public Boolean Automatic
        {
            get
            {
                return this.ReadByte(5) == 1;
            }
            set
            {
                this.WriteByte(5, (byte)(value ? 1 : 0));
            }
        }

        [ComVisible(false)]
        public enum PointLocationEnum
        {
            Full,
            Center,
            Bottom,
            Horizontal,
            Vertical,
        }

        public PointLocationEnum PointLocation
        {
            get
            {
                return (PointLocationEnum)this.ReadByte(6);
            }
            set
            {
                this.WriteByte(6, (byte)value);
            }
        }

        public StartCalibration()
            : base(7)
        {
        }
    }

    /// <summary>
    /// This command stops current calibration process. 
    /// This command should be called after successfully finished calibration.
    /// This command is sent after both eyes have been calibrated.
    /// </summary>
    [ComVisible(false)]
    public class StopCalibration : ByteUnion
    {
        /// <summary>
        /// This enum represents calibration error code:
        /// *** ***DO NOT CHANGE CalibrationStatusCode order and definition!!! *** ***
        /// </summary>
        [ComVisible(false)]
        public enum CalibrationStatusEnum
        {
            Excellent,
            Good,
            Average,
            Poor,
            Failed,
        }

        public CalibrationStatusEnum Status
        {
            get
            {
                return (CalibrationStatusEnum)this.ReadByte(0);
            }
            set
            {
                this.WriteByte(0, (byte)value);
            }
        }

        public Boolean ImprovementSuggested
        {
            get
            {
                return this.ReadByte(1) == 1;
            }
            set
            {
                this.WriteByte(1, (byte)(value ? 1 : 0));
            }
        }

        public StopCalibration()
            : base(2)
        {
        }
    }

    /// <summary>
    /// Information about calibration result (fro some advance applications)
    /// First 8 items represent left eye data quality and last 8 items right eye data quality
    /// </summary>
    [ComVisible(false)]
    public class CalibrationResult : ByteUnion
    {
        public int P1
        {
            get
            {
                return this.ReadByte(0);
            }
            set
            {
                this.WriteByte(0, (byte)value);
            }
        }

        public int P2
        {
            get
            {
                return this.ReadByte(1);
            }
            set
            {
                this.WriteByte(1, (byte)value);
            }
        }

        public int P3
        {
            get
            {
                return this.ReadByte(2);
            }
            set
            {
                this.WriteByte(2, (byte)value);
            }
        }

        public int P4
        {
            get
            {
                return this.ReadByte(3);
            }
            set
            {
                this.WriteByte(3, (byte)value);
            }
        }

        public int P5
        {
            get
            {
                return this.ReadByte(4);
            }
            set
            {
                this.WriteByte(4, (byte)value);
            }
        }

        public int P6
        {
            get
            {
                return this.ReadByte(5);
            }
            set
            {
                this.WriteByte(5, (byte)value);
            }
        }

        public int P7
        {
            get
            {
                return this.ReadByte(6);
            }
            set
            {
                this.WriteByte(6, (byte)value);
            }
        }

        public int P8
        {
            get
            {
                return this.ReadByte(7);
            }
            set
            {
                this.WriteByte(7, (byte)value);
            }
        }

        public int P9
        {
            get
            {
                return this.ReadByte(8);
            }
            set
            {
                this.WriteByte(8, (byte)value);
            }
        }

        public int P10
        {
            get
            {
                return this.ReadByte(9);
            }
            set
            {
                this.WriteByte(9, (byte)value);
            }
        }

        public int P11
        {
            get
            {
                return this.ReadByte(10);
            }
            set
            {
                this.WriteByte(10, (byte)value);
            }
        }

        public int P12
        {
            get
            {
                return this.ReadByte(11);
            }
            set
            {
                this.WriteByte(11, (byte)value);
            }
        }

        public int P13
        {
            get
            {
                return this.ReadByte(12);
            }
            set
            {
                this.WriteByte(12, (byte)value);
            }
        }

        public int P14
        {
            get
            {
                return this.ReadByte(13);
            }
            set
            {
                this.WriteByte(13, (byte)value);
            }
        }

        public int P15
        {
            get
            {
                return this.ReadByte(14);
            }
            set
            {
                this.WriteByte(14, (byte)value);
            }
        }

        public int P16
        {
            get
            {
                return this.ReadByte(15);
            }
            set
            {
                this.WriteByte(15, (byte)value);
            }
        }

        public CalibrationResult()
            : base(16)
        {
        }
    }

    /// <summary>
    /// This command is sent by server application to define animation of calibration point—come or go.
    /// CurrentPoint represents current calibration point, that is going to appear on the screen, 
    /// coordinates of the point is represented with PositionX and PositionY.
    /// </summary>
    [ComVisible(false)]
    public class CalibrationStatusServer : ByteUnion
    {
        public int CurrentPoint
        {
            get
            {
                return this.ReadByte(0);
            }
            set
            {
                this.WriteByte(0, (byte)value);
            }
        }

        public int PositionX
        {
            get
            {
                return this.ReadInt16(1);
            }
            set
            {
                this.WriteInt16(1, (Int16)value);
            }
        }

        public int PositionY
        {
            get
            {
                return this.ReadInt16(3);
            }
            set
            {
                this.WriteInt16(3, (Int16)value);
            }
        }

        public Boolean Fixation
        {
            get
            {
                return this.ReadByte(5) == 1;
            }
            set
            {
                this.WriteByte(5, (byte)(value ? 1 : 0));
            }
        }

        /// <summary>
        /// This variable is indicates wrong calibration attempt
        /// </summary>
        public Boolean AcceptWarning
        {
            get
            {
                return this.ReadByte(6) == 1;
            }
            set
            {
                this.WriteByte(6, (byte)(value ? 1 : 0));
            }
        }

        public CalibrationStatusServer()
            : base(7)
        {
        }
    }

    /// <summary>
    /// This command is sent by client and represents current calibration status
    /// </summary>
    [ComVisible(false)]
    public class CalibrationStatusClient : ByteUnion
    {
        /// <summary>
        /// Is used for detecting any unwanted user head movements during calibration
        /// </summary>
        public Boolean IsMoving
        {
            get
            {
                return this.ReadByte(0) == 1;
            }
            set
            {
                this.WriteByte(0, (byte)(value ? 1 : 0));
            }
        }

        /// <summary>
        /// Cursor and head are too close
        /// </summary>
        public Boolean IsHot
        {
            get
            {
                return this.ReadByte(1) == 1;
            }
            set
            {
                this.WriteByte(1, (byte)(value ? 1 : 0));
            }
        }

        /// <summary>
        /// false is Calibration has been failed wor some reason and calibration cannot proceed
        /// </summary>
        public Boolean AcceptPoint
        {
            get
            {
                return this.ReadByte(2) == 1;
            }
            set
            {
                this.WriteByte(2, (byte)(value ? 1 : 0));
            }
        }

        public CalibrationStatusClient()
            : base(3)
        {
        }
    }

    /// <summary>
    /// This command perform calibration without sending StartCalibrationCommand. 
    /// </summary>
    [ComVisible(false)]
    public class PerformCalibration : ByteUnion
    {
        public int NumberOfPoints
        {
            get
            {
                return this.ReadByte(0);
            }
            set
            {
                this.WriteByte(0, (byte)value);
            }
        }

        public Boolean RandomizePoints
        {
            get
            {
                return this.ReadByte(1) == 1;
            }
            set
            {
                this.WriteByte(1, (byte)(value ? 1 : 0));
            }
        }

        public Boolean SlowMode
        {
            get
            {
                return this.ReadByte(2) == 1;
            }
            set
            {
                this.WriteByte(2, (byte)(value ? 1 : 0));
            }
        }

        public Boolean AudioFeedback
        {
            get
            {
                return this.ReadByte(3) == 1;
            }
            set
            {
                this.WriteByte(3, (byte)(value ? 1 : 0));
            }
        }

        /// <summary>
        /// This enum represents data stream 
        /// *** ***DO NOT CHANGE EyeType order and definition!!! *** ***
        /// </summary>
        [ComVisible(false)]
        public enum EyeTypeEnum
        {
            /// <summary>
            /// Both eyes
            /// </summary>
            Binocular,
            /// <summary>
            /// Left eye only
            /// </summary>
            CalibrateLeft,
            /// <summary>
            /// Right eye only
            /// </summary>
            CalibrateRight,
            /// <summary>
            /// Skip right eye, calibrate left eye only
            /// </summary>
            CalibrateLeftOnly,
            /// <summary>
            /// Skip left eye calibrate right eye only
            /// </summary>
            CalibrateRightOnly,
        }

        public EyeTypeEnum EyeType
        {
            get
            {
                return (EyeTypeEnum)this.ReadByte(4);
            }
            set
            {
                this.WriteByte(4, (byte)value);
            }
        }

        /// <summary>
        /// This flag enables additional points if calibration fails
        /// </summary>
        public Boolean Improvement
        {
            get
            {
                return this.ReadByte(5) == 1;
            }
            set
            {
                this.WriteByte(5, (byte)(value ? 1 : 0));
            }
        }

        /// <summary>
        /// This flag informs eye tracker not to wait to take a snap of any point 
        /// that has problem (probably due to head movement, etc) and move on 
        /// immediately to the next point (if eye tracker is doing better with the 
        /// missing points)
        /// </summary>
        public Boolean SkipBadPoints
        {
            get
            {
                return this.ReadByte(6) == 1;
            }
            set
            {
                this.WriteByte(6, (byte)(value ? 1 : 0));
            }
        }

        /// <summary>
        /// This flag disables calibration using cursor and activate automatic calibration
        /// </summary>
        public Boolean AutomaticCalibration
        {
            get
            {
                return this.ReadByte(7) == 1;
            }
            set
            {
                this.WriteByte(7, (byte)(value ? 1 : 0));
            }
        }

        /// <summary>
        /// RGB values for background color
        /// </summary>
        public int BackColor
        {
            get
            {
                return this.ReadInt32(8);
            }
            set
            {
                this.WriteInt32(8, value);
            }
        }

        /// <summary>
        /// RBU values for calibration point color
        /// </summary>
        public int PointColor
        {
            get
            {
                return this.ReadInt32(12);
            }
            set
            {
                this.WriteInt32(12, value);
            }
        }

        /// <summary>
        /// This enum represents  points location
        /// *** ***DO NOT CHANGE PointLocation type order and definition!!! *** ***
        /// </summary>
        [ComVisible(false)]
        public enum PointLocationEnum
        {
            Full,
            Center,
            Bottom,
            Horizontal,
            Vertical,
        }

        public PointLocationEnum PointLocation
        {
            get
            {
                return (PointLocationEnum)this.ReadByte(16);
            }
            set
            {
                this.WriteByte(16, (byte)value);
            }
        }

        /// <summary>
        /// Path for image of calibration point
        /// </summary>
        public string ImageName
        {
            get
            {
                UnicodeEncoding unicode = new UnicodeEncoding();
                Int32 l = ReadInt32(17);
                byte[] b = this.ReadBytes(21, (UInt32)l);
                return unicode.GetString(b, 0, b.Length);
            }
            set
            {
                UnicodeEncoding unicode = new UnicodeEncoding();
                WriteInt32(17, unicode.GetByteCount(value));
                WriteBytes(21, unicode.GetBytes(value));
            }
        }

        public PerformCalibration()
            : base(1044)
        {
        }
    }

    /// <summary>
    /// This command saves current calibration.
    /// </summary>
    [ComVisible(false)]
    public class SaveCalibration : ByteUnion
    {
        public string ProfileName
        {
            get
            {
                UnicodeEncoding unicode = new UnicodeEncoding();
                Int32 l = ReadInt32(0);
                byte[] b = this.ReadBytes(4, (UInt32)l);
                return unicode.GetString(b, 0, b.Length);
            }
            set
            {
                UnicodeEncoding unicode = new UnicodeEncoding();
                WriteInt32(0, unicode.GetByteCount(value));
                WriteBytes(4, unicode.GetBytes(value));
            }
        }

        public SaveCalibration()
            : base(1024)
        {
        }
    }

    /// <summary>
    /// This command loads custom calibration profile (if available)
    /// </summary>
    [ComVisible(false)]
    public class LoadCalibration : ByteUnion
    {
        public string ProfileName
        {
            get
            {
                UnicodeEncoding unicode = new UnicodeEncoding();
                Int32 l = ReadInt32(0);
                byte[] b = this.ReadBytes(4, (UInt32)l);
                return unicode.GetString(b, 0, b.Length);
            }
            set
            {
                UnicodeEncoding unicode = new UnicodeEncoding();
                WriteInt32(0, unicode.GetByteCount(value));
                WriteBytes(4, unicode.GetBytes(value));
            }
        }

        public LoadCalibration()
            : base(1024)
        {
        }
    }

    /// <summary>
    /// This command get information about calibration profile size
    /// </summary>
    [ComVisible(false)]
    public class CalibrationSize : ByteUnion
    {
        public int Width
        {
            get
            {
                return this.ReadInt32(0);
            }
            set
            {
                this.WriteInt32(0, value);
            }
        }

        public int Height
        {
            get
            {
                return this.ReadInt32(4);
            }
            set
            {
                this.WriteInt32(4, value);
            }
        }

        public CalibrationSize()
            : base(8)
        {
        }
    }

    #endregion calibration

    #region streaming and events

    /// <summary>
    /// This command control data streaming (send to server or to client).
    /// </summary>
    [ComVisible(false)]
    public class DataStreaming : ByteUnion
    {
        /// <summary>
        /// This enum represents data stream 
        /// *** ***DO NOT CHANGE StreamingType order and definition!!! *** ***
        /// </summary>
        [ComVisible(false)]
        public enum StreamingTypeEnum
        {
            /// <summary>
            /// Disable C events
            /// </summary>
            Disable = 0,
            /// <summary>
            /// Raw data
            /// </summary>
            RawData = 1,
            /// <summary>
            /// Event data
            /// </summary>
            EventData = 2,
            /// <summary>
            /// Blickfang event data
            /// </summary>
            Blickfang = 4,
            /// <summary>
            /// Gesture event data
            /// </summary>
            EyeGestureData = 8

        }

        public byte StreamingType
        {
            get
            {
                return this.ReadByte(0);
            }
            set
            {
                this.WriteByte(0, value);
            }
        }

        public DataStreaming()
            : base(1)
        {
        }
    }


    #endregion streaming and events
}
