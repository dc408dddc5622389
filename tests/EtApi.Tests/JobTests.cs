using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

namespace Alea.Api.Tests
{
    /// <summary>
    /// One test for each job of the library, against the stand-in server.
    /// </summary>
    public class JobTests : StandInTest
    {
        [Fact]
        public void Connect()
        {
            var noEvents = new ConcurrentQueue<int>();
            StartOn(27500, 27501,
                "Version Ack Version Major=2 Minor=1 Build=37 DeviceType=IG15",
                "DataStreaming Streaming NoEvent Timestamp=11",
                "StatusStreaming Streaming NoEvent Timestamp=37");
            _api.SetNoEventCB64(Pointer(new NoEventDelegate((ref NoEventData d, IntPtr u) => noEvents.Enqueue(d.timeStamp))), IntPtr.Zero);

            Assert.Equal(NoError, _api.Open("Tests", "127.0.0.1", 27500, "127.0.0.1", 27501));
            _api.IsOpen(out bool open);
            Assert.True(open);
            Assert.Equal(NoError, _api.Version(out int major, out int minor, out int build, out int device));
            Assert.Equal((2, 1, 37, 1), (major, minor, build, device));

            Assert.Equal(NoError, _api.Close());
            _api.IsOpen(out open);
            Assert.False(open);
            // Status streaming turned on by Open, then data and status streaming turned off by Close.
            Assert.Equal(new[] { 37, 11, 37 }, noEvents);

            _server.Stop();
            Start();
            Assert.Equal(NoError, _api.Open("Tests"));
            Assert.Equal(NoError, _api.Close());
        }

        [Fact]
        public void StreamGazeData()
        {
            RawData raw = default;
            Fixation fixation = default;
            Saccade saccade = default;
            Blink blink = default;
            NoEventData noEvent = default;
            EyeStatus eyeStatus = default;
            int received = 0;
            Start("StatusStreaming Streaming EyeStatusEvent LeftEyeX=1.5 LeftEyeY=2.5 LeftEyeZ=3.5 RightEyeX=4.5 RightEyeY=5.5 RightEyeZ=6.5",
                "DataStreaming Streaming RawDataSample Timestamp=1000 LeftEyeballPosZ=610.5 RightGazeConfidence=0.75 HeadYaw=-2.5 HeadSpeedConfidence=0.5 IntelliGazeX=959 IntelliGazeY=540",
                "DataStreaming Streaming FixationEvent Timestamp=1200 Duration=180 PositionX=640 PositionY=360 DispersionX=4 DispersionY=3",
                "DataStreaming Streaming SaccadeEvent Timestamp=1380 Duration=45",
                "DataStreaming Streaming BlinkEvent Timestamp=1500 Duration=120 PositionX=700 PositionY=380",
                "DataStreaming Streaming NoEvent Timestamp=1620");
            _api.SetEyeStatusCB64(Pointer(new EyeStatusDelegate((ref EyeStatus d, IntPtr u) => eyeStatus = d)), IntPtr.Zero);
            _api.SetRawDataCB64(Pointer(new RawDataDelegate((ref RawData d, IntPtr u) => { raw = d; received++; })), IntPtr.Zero);
            _api.SetFixationCB64(Pointer(new FixationDelegate((ref Fixation d, IntPtr u) => { fixation = d; received++; })), IntPtr.Zero);
            _api.SetSaccadeCB64(Pointer(new SaccadeDelegate((ref Saccade d, IntPtr u) => { saccade = d; received++; })), IntPtr.Zero);
            _api.SetBlinkCB64(Pointer(new BlinkDelegate((ref Blink d, IntPtr u) => { blink = d; received++; })), IntPtr.Zero);
            _api.SetNoEventCB64(Pointer(new NoEventDelegate((ref NoEventData d, IntPtr u) => { noEvent = d; received++; })), IntPtr.Zero);

            Assert.Equal(NoError, _api.Open("Tests"));
            Assert.Equal((1.5, 2.5, 3.5, 4.5, 5.5, 6.5), (eyeStatus.leftEyeX, eyeStatus.leftEyeY, eyeStatus.leftEyeZ,
                eyeStatus.rightEyeX, eyeStatus.rightEyeY, eyeStatus.rightEyeZ));

            Assert.Equal(NoError, _api.DataStreaming(1));
            Assert.True(SpinWait.SpinUntil(() => received == 5, 2000));
            Assert.Equal((1000, 610.5, 0.75, -2.5, 0.5, 959.0, 540.0), (raw.timeStamp, raw.leftEye.eyeballPosZ,
                raw.rightEye.gazePositionConfidence, raw.head.headYaw, raw.head.headSpeedConfidence, raw.intelliGazeX, raw.intelliGazeY));
            Assert.Equal((1200, 180, 640.0, 360.0, 4.0, 3.0), (fixation.timeStamp, fixation.duration,
                fixation.positionX, fixation.positionY, fixation.dispersionX, fixation.dispersionY));
            Assert.Equal((1380, 45), (saccade.timeStamp, saccade.duration));
            Assert.Equal((1500, 120, 700.0, 380.0), (blink.timeStamp, blink.duration, blink.positionX, blink.positionY));
            Assert.Equal(1620, noEvent.timeStamp);
        }
    }
}
