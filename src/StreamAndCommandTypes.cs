namespace Alea.Api
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    [ComVisible(false)]
    public class RawDataSample : ByteUnion
    {
        public RawDataSample() : base(328u)
        {
        }

        public long Timestamp
        {
            get => 
                base.ReadInt64(0u);
            set => 
                base.WriteInt64(0u, value);
        }

        public double LeftEyeballPosX
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(8u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(8u, dst[0]);
            }
        }

        public double LeftEyeballPosY
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(16u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(16u, dst[0]);
            }
        }

        public double LeftEyeballPosZ
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(24u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(24u, dst[0]);
            }
        }

        public double LeftEyeballConfidence
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(32u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(32u, dst[0]);
            }
        }

        public double RightEyeballPosX
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(40u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(40u, dst[0]);
            }
        }

        public double RightEyeballPosY
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(48u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(48u, dst[0]);
            }
        }

        public double RightEyeballPosZ
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(56u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(56u, dst[0]);
            }
        }

        public double RightEyeballConfidence
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(64u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(64u, dst[0]);
            }
        }

        public double LeftGazeVectorX
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(72u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(72u, dst[0]);
            }
        }

        public double LeftGazeVectorY
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(80u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(80u, dst[0]);
            }
        }

        public double LeftGazeVectorZ
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(88u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(88u, dst[0]);
            }
        }

        public double LeftGazeVectorConfidence
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(96u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(96u, dst[0]);
            }
        }

        public double RightGazeVectorX
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(104u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(104u, dst[0]);
            }
        }

        public double RightGazeVectorY
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(112u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(112u, dst[0]);
            }
        }

        public double RightGazeVectorZ
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(120u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(120u, dst[0]);
            }
        }

        public double RightGazeVectorConfidence
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(128u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(128u, dst[0]);
            }
        }

        public double LeftPupilDiameter
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(136u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(136u, dst[0]);
            }
        }

        public double RightPupilDiameter
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(144u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(144u, dst[0]);
            }
        }

        public double LeftGazePositionX
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(152u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(152u, dst[0]);
            }
        }

        public double LeftGazePositionY
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(160u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(160u, dst[0]);
            }
        }

        public double LeftGazeConfidence
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(168u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(168u, dst[0]);
            }
        }

        public double RightGazePositionX
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(176u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(176u, dst[0]);
            }
        }

        public double RightGazePositionY
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(184u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(184u, dst[0]);
            }
        }

        public double RightGazeConfidence
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(192u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(192u, dst[0]);
            }
        }

        public double HeadPositionX
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(200u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(200u, dst[0]);
            }
        }

        public double HeadPositionY
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(208u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(208u, dst[0]);
            }
        }

        public double HeadPositionZ
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(216u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(216u, dst[0]);
            }
        }

        public double HeadYaw
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(224u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(224u, dst[0]);
            }
        }

        public double HeadRoll
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(232u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(232u, dst[0]);
            }
        }

        public double HeadPitch
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(240u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(240u, dst[0]);
            }
        }

        public double HeadPoseConfidence
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(248u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(248u, dst[0]);
            }
        }

        public double HeadTranslationSpeedX
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(256u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(256u, dst[0]);
            }
        }

        public double HeadTranslationSpeedY
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(264u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(264u, dst[0]);
            }
        }

        public double HeadTranslationSpeedZ
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(272u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(272u, dst[0]);
            }
        }

        public double HeadRotationSpeedX
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(280u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(280u, dst[0]);
            }
        }

        public double HeadRotationSpeedY
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(288u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(288u, dst[0]);
            }
        }

        public double HeadRotationSpeedZ
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(296u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(296u, dst[0]);
            }
        }

        public double HeadSpeedConfidence
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(304u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(304u, dst[0]);
            }
        }

        public double IntelliGazeX
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(312u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(312u, dst[0]);
            }
        }

        public double IntelliGazeY
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(320u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(320u, dst[0]);
            }
        }
    }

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

        public string Data
        {
            get
            {
                UnicodeEncoding encoding = new UnicodeEncoding();
                int length = base.ReadInt32(4u);
                byte[] bytes = base.ReadBytes(8u, (uint) length);
                return encoding.GetString(bytes, 0, bytes.Length);
            }
            set
            {
                UnicodeEncoding encoding = new UnicodeEncoding();
                base.WriteInt32(4u, encoding.GetByteCount(value));
                base.WriteBytes(8u, encoding.GetBytes(value));
            }
        }
    }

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

    [ComVisible(false)]
    public class ClearBlickfang : ByteUnion
    {
        public ClearBlickfang() : base(1u)
        {
        }
    }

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

    [ComVisible(false)]
    public class HideStatusWindow : ByteUnion
    {
        public HideStatusWindow() : base(1u)
        {
        }
    }

    [ComVisible(false)]
    public class QuitServer : ByteUnion
    {
        public QuitServer() : base(1u)
        {
        }
    }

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

        public double Value
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(4u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(4u, dst[0]);
            }
        }
    }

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
                long[] src = new long[] { base.ReadInt64(4u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(4u, dst[0]);
            }
        }
    }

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
                long[] src = new long[] { base.ReadInt64(0u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(0u, dst[0]);
            }
        }

        public double workingRangeY
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(8u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(8u, dst[0]);
            }
        }

        public double workingRangeZ
        {
            get
            {
                long[] src = new long[] { base.ReadInt64(16u) };
                double[] dst = new double[1];
                Buffer.BlockCopy(src, 0, dst, 0, 8);
                return dst[0];
            }
            set
            {
                long[] dst = new long[1];
                Buffer.BlockCopy(new double[] { value }, 0, dst, 0, 8);
                base.WriteInt64(16u, dst[0]);
            }
        }
    }

    [ComVisible(false)]
    public class GetTriggerStatus : ByteUnion
    {
        public GetTriggerStatus() : base(256u)
        {
        }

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
