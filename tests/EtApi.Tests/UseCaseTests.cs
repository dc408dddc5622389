/*
 * Runs each IEtApi use case end to end against an in-process EtServer started with a script. Each
 * script line starts with the command that triggers the reply, then gives its packet type, its
 * command type and its fields; fields that a line leaves out arrive as zero or false. Callbacks
 * are registered through Pointer before Open and fire on the API's receive thread. The tests
 * therefore store callback arguments in captured locals and poll them with SpinWait, usually
 * waiting on the value scripted last.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Alea.Api.Stubs;
using Xunit;

namespace Alea.Api.Tests
{
    /// <summary>
    /// One test for each use case of IEtApi, against the stand-in server.
    /// </summary>
    public class UseCaseTests : StandInTest
    {
        [Fact]
        public void Connect()
        {
            var noEvents = new ConcurrentQueue<int>();
            // Explicit ports go through StartOn and the five-argument Open; the other tests use
            // the defaults of Start and Open("Tests").
            StartOn(27500, 27501,
                "Version Ack Version Major=2 Minor=1 Build=37 DeviceType=IG15",
                "DataStreaming Streaming NoEvent Timestamp=11",
                "StatusStreaming Streaming NoEvent Timestamp=37");
            // Timestamps are queued so that the order of the NoEvent replies can be checked after
            // Close.
            _api.SetNoEventCB64(Pointer(new NoEventDelegate((ref NoEventData d, IntPtr u) => noEvents.Enqueue(d.timeStamp))), IntPtr.Zero);

            Assert.Equal(NoError, _api.Open("Tests", "127.0.0.1", 27500, "127.0.0.1", 27501));
            _api.IsOpen(out bool open);
            Assert.True(open);
            Assert.Equal(NoError, _api.Version(out int major, out int minor, out int build, out int device));
            // The reply's DeviceType=IG15 comes back as device number 1.
            Assert.Equal((2, 1, 37, 1), (major, minor, build, device));

            Assert.Equal(NoError, _api.Close());
            _api.IsOpen(out open);
            Assert.False(open);
            // Status streaming turned on by Open, then data and status streaming turned off by Close.
            Assert.Equal(new[] { 37, 11, 37 }, noEvents);

            _server.Stop();
            // The same EtApi opens again once closed; _server is stopped before Start replaces it,
            // because Dispose stops only the last one.
            Start();
            Assert.Equal(NoError, _api.Open("Tests"));
            Assert.Equal(NoError, _api.Close());
        }

        [Fact]
        public void RunACalibration()
        {
            var points = new ConcurrentQueue<(int, int, int, bool, bool)>();
            (int, bool) done = default;
            ServerCalibrationResult result = default;
            ServerCalibrationResultEx resultEx = default;
            Start("StartCalibration Command CalibrationStatusServer CurrentPoint=1 PositionX=96 PositionY=54 Fixation=true",
                "StartCalibration Command CalibrationStatusServer CurrentPoint=2 PositionX=1824 PositionY=1026 AcceptWarning=true",
                "StartCalibration Command StopCalibration Status=Poor ImprovementSuggested=true",
                "StartCalibration Command CalibrationResult P1=3 P16=4",
                "StartCalibration Command CalibrationResultEx P1Left=1,2 P16Right=-3,4");
            _api.SetCalibrationStatusCB64(Pointer(new CalibrationStatusDelegate((ref ServerCalibrationStatus d, IntPtr u) =>
                points.Enqueue((d.currentPoint, d.posX, d.posY, d.fixation, d.acceptWarning)))), IntPtr.Zero);
            // The done callback receives the stop status by reference and the improvement flag;
            // Status=Poor arrives as the integer value of that enum member.
            _api.SetCalibrationDoneCB64(Pointer(new CalibrationDoneDelegate((ref int d, bool improvement, IntPtr u) => done = (d, improvement))), IntPtr.Zero);
            _api.SetCalibrationResultCB64(Pointer(new ResultCalibrationDelegate((ref ServerCalibrationResult d, IntPtr u) => result = d)), IntPtr.Zero);
            _api.SetCalibrationResultExCB64(Pointer(new ResultCalibrationExDelegate((ref ServerCalibrationResultEx d, IntPtr u) => resultEx = d)), IntPtr.Zero);
            Assert.Equal(NoError, _api.Open("Tests"));

            Assert.Equal(NoError, _api.StartCalibration(2, PointLocationEnum.Full, false, EyeTypeEnum.Binocular, true, false, false));
            // CalibrationResultEx is the last of the five replies scripted for StartCalibration,
            // so a non-null P16r means the earlier callbacks have run too.
            Assert.True(SpinWait.SpinUntil(() => resultEx.P16r != null, 2000));
            // The second point's line omits Fixation and the first omits AcceptWarning, so both
            // come back false.
            Assert.Equal(new[] { (1, 96, 54, true, false), (2, 1824, 1026, false, true) }, points);
            Assert.Equal(((int)StopCalibration.CalibrationStatusEnum.Poor, true), done);
            // P2 and P1r are not in the script and arrive as 0 and {0, 0}; P16Right=-3,4 fills
            // P16r.
            Assert.Equal((3, 0, 4), (result.P1, result.P2, result.P16));
            Assert.Equal(new[] { 1, 2 }, resultEx.P1l);
            Assert.Equal(new[] { 0, 0 }, resultEx.P1r);
            Assert.Equal(new[] { -3, 4 }, resultEx.P16r);

            // PerformCalibration, CalibrationStatus and StopCalibration have no script line, yet
            // they still return NoError.
            Assert.Equal(NoError, _api.PerformCalibration(5, PointLocationEnum.Center, true, false, true, EyeTypeEnum.CalibrateLeft,
                false, true, false, 0x202020, 0xffffff, "point.png"));
            Assert.Equal(NoError, _api.CalibrationStatus(false, false, true));
            Assert.Equal(NoError, _api.StopCalibration());
        }

        [Fact]
        public void CalibrationProfilesAndResults()
        {
            Start("CalibrationSize Ack CalibrationSize Width=1280 Height=1024");
            Assert.Equal(NoError, _api.Open("Tests"));

            Assert.Equal(NoError, _api.SaveCalibration("reading"));
            Assert.Equal(NoError, _api.LoadCalibration("reading"));
            // Width and height come from the scripted CalibrationSize reply; SaveCalibration and
            // LoadCalibration before it have no reply line.
            Assert.Equal(NoError, _api.CalibrationSize(out int width, out int height));
            Assert.Equal((1280, 1024), (width, height));
            Assert.Equal(NoError, _api.CalibrationResult(1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16));
            // Thirty-two two-element arrays, p[i] = {i, -i}, so p[3] is {3, -3}; they are passed
            // by position to CalibrationResultEx.
            int[][] p = Enumerable.Range(0, 32).Select(i => new[] { i, -i }).ToArray();
            Assert.Equal(NoError, _api.CalibrationResultEx(p[0], p[1], p[2], p[3], p[4], p[5], p[6], p[7], p[8], p[9], p[10],
                p[11], p[12], p[13], p[14], p[15], p[16], p[17], p[18], p[19], p[20], p[21], p[22], p[23], p[24], p[25], p[26],
                p[27], p[28], p[29], p[30], p[31]));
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

            // No wait follows Open: the eye status line answers StatusStreaming, which Open sends,
            // and its callback has run before Open returns.
            Assert.Equal(NoError, _api.Open("Tests"));
            Assert.Equal((1.5, 2.5, 3.5, 4.5, 5.5, 6.5), (eyeStatus.leftEyeX, eyeStatus.leftEyeY, eyeStatus.leftEyeZ,
                eyeStatus.rightEyeX, eyeStatus.rightEyeY, eyeStatus.rightEyeZ));

            Assert.Equal(NoError, _api.DataStreaming(1));
            // The five data callbacks count into received and the eye status callback does not, so
            // 5 means that all five DataStreaming replies arrived.
            Assert.True(SpinWait.SpinUntil(() => received == 5, 2000));
            // Integer script values such as IntelliGazeX=959 compare as 959.0 because those fields
            // are doubles.
            Assert.Equal((1000, 610.5, 0.75, -2.5, 0.5, 959.0, 540.0), (raw.timeStamp, raw.leftEye.eyeballPosZ,
                raw.rightEye.gazePositionConfidence, raw.head.headYaw, raw.head.headSpeedConfidence, raw.intelliGazeX, raw.intelliGazeY));
            Assert.Equal((1200, 180, 640.0, 360.0, 4.0, 3.0), (fixation.timeStamp, fixation.duration,
                fixation.positionX, fixation.positionY, fixation.dispersionX, fixation.dispersionY));
            Assert.Equal((1380, 45), (saccade.timeStamp, saccade.duration));
            Assert.Equal((1500, 120, 700.0, 380.0), (blink.timeStamp, blink.duration, blink.positionX, blink.positionY));
            Assert.Equal(1620, noEvent.timeStamp);
        }

        [Fact]
        public void ServerEvents()
        {
            int error = -1, generalId = 0, desktopType = -1, message = 0;
            string general = null, gesture = null, desktopParameter = null;
            Start("DataStreaming Error Error ErrorType=CameraUnplugged",
                "DataStreaming Streaming GeneralDataEvent ID=7 Data=lamp",
                "DataStreaming Command DesktopEvent Timestamp=99 Type=DesktopRequestKeyboard Parameter=keyboard",
                "LoadAlphabet Streaming EyeGestureEvent Action=swipe",
                "SystemMessage Command SystemMessage MessageID=12");
            _api.SetErrorCB64(Pointer(new ErrorDelegate((ref int d, IntPtr u) => error = d)), IntPtr.Zero);
            _api.SetGeneralDataCB64(Pointer(new GeneralDataDelegate((ref int id, ref string d, IntPtr u) => (generalId, general) = (id, d))), IntPtr.Zero);
            _api.SetDesktopEventCB64(Pointer(new DesktopEventDelegate((ref DesktopData d, IntPtr u) => (desktopType, desktopParameter) = (d.type, d.parameter))), IntPtr.Zero);
            _api.SetEyeGestureCB64(Pointer(new EyeGestureDelegate((ref EyeGesture d, IntPtr u) => gesture = d.Action)), IntPtr.Zero);
            _api.SetSystemMessageCB64(Pointer(new SystemMessageDelegate((ref int id, IntPtr u) => message = id)), IntPtr.Zero);
            Assert.Equal(NoError, _api.Open("Tests"));

            Assert.Equal(NoError, _api.DataStreaming(2));
            // DataStreaming(2) triggers three replies: an Error packet, general data and a desktop
            // event. The desktop event is scripted last, so waiting on its parameter covers the
            // other two.
            Assert.True(SpinWait.SpinUntil(() => desktopParameter != null, 2000));
            Assert.Equal((int)Error.ErrorTypeEnum.CameraUnplugged, error);
            Assert.Equal((7, "lamp"), (generalId, general));
            Assert.Equal(((int)DesktopEvent.DesktopEventEnum.DesktopRequestKeyboard, "keyboard"), (desktopType, desktopParameter));

            // LoadAlphabet triggers the EyeGestureEvent line, which is delivered as a Streaming
            // packet.
            Assert.Equal(NoError, _api.LoadAlphabet("arrows"));
            Assert.True(SpinWait.SpinUntil(() => gesture == "swipe", 2000));

            // The reply carries MessageID=12 whatever the argument 5 was, so message == 12 shows
            // that the reply reached the callback.
            Assert.Equal(NoError, _api.SystemMessage(5));
            Assert.True(SpinWait.SpinUntil(() => message == 12, 2000));
        }

        [Fact]
        public void GazeActivatedRegions()
        {
            Blickfang activated = default;
            Start("AddBlickfang Streaming BlickfangEvent ID=3 X=10 Y=20 Width=300 Height=200");
            _api.SetBlickfangActivationCB64(Pointer(new BlickfangDelegate((ref Blickfang d, IntPtr u) => activated = d)), IntPtr.Zero);
            Assert.Equal(NoError, _api.Open("Tests"));

            Assert.Equal(NoError, _api.AddBlickfang(new Blickfang { id = 3, x = 10, y = 20, width = 300, height = 200 }));
            // The struct overload of AddBlickfang triggers the scripted activation; the integer
            // overload and ClearBlickfang have no reply line.
            Assert.True(SpinWait.SpinUntil(() => activated.id == 3, 2000));
            Assert.Equal((10, 20, 300, 200), (activated.x, activated.y, activated.width, activated.height));
            Assert.Equal(NoError, _api.AddBlickfang(4, 400, 20, 300, 200));
            Assert.Equal(NoError, _api.ClearBlickfang());
        }

        [Fact]
        public void DetectionParameters()
        {
            // Start with no script; the set and get calls below still succeed, and each get
            // returns the values its set stored.
            Start();
            Assert.Equal(NoError, _api.Open("Tests"));

            Assert.Equal(NoError, _api.SetBlinkParameter(50, 400));
            Assert.Equal(NoError, _api.GetBlinkParameter(out int minBlink, out int maxBlink));
            Assert.Equal((50, 400), (minBlink, maxBlink));
            Assert.Equal(NoError, _api.SetFixationParameter(100, 25));
            Assert.Equal(NoError, _api.GetFixationParameter(out int minFixation, out int maxDispersion));
            Assert.Equal((100, 25), (minFixation, maxDispersion));

            // Two general parameters are set by id. GetGeneralParameter2 reads one back by id,
            // while GetGeneralParameter without an id returns id 0 and 1.5, not the later-set id
            // 7.
            Assert.Equal(NoError, _api.SetGeneralParameter(0, 1.5));
            Assert.Equal(NoError, _api.SetGeneralParameter(7, 0.25));
            Assert.Equal(NoError, _api.GetGeneralParameter2(7, out double value));
            Assert.Equal(0.25, value);
            Assert.Equal(NoError, _api.GetGeneralParameter(out int id, out value));
            Assert.Equal((0, 1.5), (id, value));
        }

        [Fact]
        public void ServerControl()
        {
            Start();
            Assert.Equal(NoError, _api.Open("Tests"));

            // None of these control commands has a script line, and each returns NoError.
            Assert.Equal(NoError, _api.ShowStatusWindow(10, 10, 200, 80));
            Assert.Equal(NoError, _api.HideStatusWindow());
            Assert.Equal(NoError, _api.SetCorrectionPoint(640, 360));
            Assert.Equal(NoError, _api.MonitorOff());
            Assert.Equal(NoError, _api.SendTrigger("trial 1"));
            Assert.Equal(NoError, _api.RecordData(true));

            // After ExitServer, Close returns in under a second, well short of the one-second wait
            // seen when Open gets no answer.
            Assert.Equal(NoError, _api.ExitServer());
            var watch = Stopwatch.StartNew();
            Assert.Equal(NoError, _api.Close());
            Assert.True(watch.ElapsedMilliseconds < 1000);
            // The stand-in has stopped once its port can be taken again.
            EtServer restarted = null;
            // Retries binding the default ports for up to two seconds; success means the exited
            // server has released them, and the new server is kept in _server so that Dispose
            // stops it.
            Assert.True(SpinWait.SpinUntil(() => (restarted = new EtServer(new string[0])).Start(27412, 27413), 2000));
            _server = restarted;
        }
    }
}
