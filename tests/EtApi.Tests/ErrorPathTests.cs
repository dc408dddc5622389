/*
 * Checks how EtApi reports failure: calls before Open, Open with no server, with too old a server
 * version or with a taken listen port, refused parameters, a reply that arrives after its command
 * gave up, and a callback cleared with address zero. Each test gets a fresh EtApi in _api and,
 * where it calls Start, a scripted server that the base class stops on Dispose. Results are read
 * through return codes, GetLastError and IsOpen.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Alea.Api.Tests
{
    /// <summary>
    /// The error paths that the use cases rest on.
    /// </summary>
    public class ErrorPathTests : StandInTest
    {
        [Fact]
        public void CallsBeforeOpenReturnNotOpen()
        {
            Assert.Equal(ApiError.NotOpen, _api.DataStreaming(1));
            _api.GetLastError(out string error);
            Assert.Equal("EtApi: api is not open", error);
        }

        [Fact]
        public void OpenWithNoServerTimesOutAfterAboutASecond()
        {
            var watch = Stopwatch.StartNew();
            // No Start call here, so nothing answers; the range of 900 to 2500 ms leaves room for
            // scheduling around the roughly one-second wait.
            Assert.Equal(ApiError.Timeout, _api.Open("Tests"));
            Assert.InRange(watch.ElapsedMilliseconds, 900, 2500);
            _api.IsOpen(out bool open);
            Assert.False(open);
            _api.GetLastError(out string error);
            Assert.Equal("EtApi: timeout while waiting for et server", error);
        }

        [Fact]
        public void OpenRequiresServerVersionOnePointTwoOrHigher()
        {
            Start("Version Ack Version Major=1 Minor=1");
            // A 1.1 reply is refused with Version and leaves the API closed; the second Open on
            // the same instance shows that a refused Open can be retried.
            Assert.Equal(ApiError.Version, _api.Open("Tests"));
            _api.IsOpen(out bool open);
            Assert.False(open);

            _server.Stop();
            Start("Version Ack Version Major=1 Minor=2");
            Assert.Equal(NoError, _api.Open("Tests"));
        }

        [Fact]
        public void OpenOnAListenPortInUseFails()
        {
            using (new UdpClient(new IPEndPoint(IPAddress.Loopback, 27413)))
            {
                // Holding loopback port 27413 first makes Open fail with IPAddress, so Open binds
                // that port itself.
                Assert.Equal(ApiError.IPAddress, _api.Open("Tests"));
            }
        }

        [Fact]
        public void ParametersOutOfRangeAreRefused()
        {
            Start();
            Assert.Equal(NoError, _api.Open("Tests"));

            // 400 is refused as the first blink value, although DetectionParameters accepts it as
            // the second, so the two values are checked separately.
            Assert.Equal(ApiError.Argument, _api.SetBlinkParameter(400, 50));
            Assert.Equal(ApiError.Argument, _api.SetBlinkParameter(-1, 50));
            Assert.Equal(ApiError.Argument, _api.SetFixationParameter(100, -1));
            Assert.Equal(NoError, _api.SetBlinkParameter(50, 50));
        }

        [Fact]
        public void AReplyThatComesAfterItsCommandTimedOutDoesNotAnswerTheNextCommand()
        {
            var slowCallback = new ManualResetEventSlim();
            int lastNoEvent = 0;
            Start("DataStreaming Streaming NoEvent Timestamp=1",
                "HideEyeTrackingStatus Streaming NoEvent Timestamp=2");
            // The callback blocks on slowCallback and holds up the replies queued behind it; it is
            // registered before Open.
            _api.SetNoEventCB64(Pointer(new NoEventDelegate((ref NoEventData d, IntPtr u) =>
            {
                slowCallback.Wait();
                lastNoEvent = d.timeStamp;
            })), IntPtr.Zero);
            Assert.Equal(NoError, _api.Open("Tests"));
            Assert.Equal(NoError, _api.DataStreaming(1));

            // The reply waits behind the slow callback until the command has given up.
            Assert.Equal(ApiError.Timeout, _api.HideStatusWindow());
            slowCallback.Set();
            // Once released, the late reply reaches only the NoEvent callback as timestamp 2, and
            // the next command still gets NoError.
            Assert.True(SpinWait.SpinUntil(() => lastNoEvent == 2, 2000));
            Assert.Equal(NoError, _api.SetCorrectionPoint(640, 360));
        }

        [Fact]
        public void ACallbackClearedWithAddressZeroIsNoLongerCalled()
        {
            int saccades = 0;
            bool blinked = false;
            Start("DataStreaming Streaming SaccadeEvent Timestamp=1 Duration=2",
                "DataStreaming Streaming BlinkEvent Timestamp=3 Duration=4");
            _api.SetSaccadeCB64(Pointer(new SaccadeDelegate((ref Saccade d, IntPtr u) => saccades++)), IntPtr.Zero);
            _api.SetBlinkCB64(Pointer(new BlinkDelegate((ref Blink d, IntPtr u) => blinked = true)), IntPtr.Zero);
            Assert.Equal(NoError, _api.Open("Tests"));

            Assert.Equal(NoError, _api.SetSaccadeCB(0, IntPtr.Zero));
            Assert.Equal(NoError, _api.DataStreaming(1));
            // The blink is scripted after the saccade, so waiting for it gives the saccade packet
            // time to arrive; zero saccades shows that the cleared callback was skipped.
            Assert.True(SpinWait.SpinUntil(() => blinked, 2000));
            Assert.Equal(0, saccades);
        }
    }
}
