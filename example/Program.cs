/*
 * The library's short example: connects to the eye-tracking server on the default addresses,
 * runs a five-point calibration, streams gaze data for a moment and closes.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Alea.Api;

class Program
{
    /// <summary>
    /// The one API instance used by every call in Main. Check also uses it to fetch the text of the
    /// last error.
    /// </summary>
    static IEtApi _api = new EtApi();
    /// <summary>
    /// OnCalibrationDone sets this event, and Main waits on it for at most 5000 ms after
    /// StartCalibration. A ManualResetEvent stays signalled once it is set.
    /// </summary>
    static ManualResetEvent _calibrationDone = new ManualResetEvent(false);
    /// <summary>
    /// OnBlink sets this event. Main waits on it for at most 5000 ms after streaming starts, so the
    /// first blink ends the streaming phase early.
    /// </summary>
    static ManualResetEvent _blinkReceived = new ManualResetEvent(false);

    // Held in fields so that the delegates behind the registered function pointers stay alive.
    static CalibrationStatusDelegate _calibrationStatus = OnCalibrationStatus;
    static CalibrationDoneDelegate _calibrationDoneDelegate = OnCalibrationDone;
    static RawDataDelegate _rawData = OnRawData;
    static FixationDelegate _fixation = OnFixation;
    static SaccadeDelegate _saccade = OnSaccade;
    static BlinkDelegate _blink = OnBlink;

    /// <summary>
    /// Returns 0 only when both Open and Close succeed. A failed Open returns 1 at once. Failures
    /// of the callback registrations, Version, CalibrationSize, StartCalibration or either
    /// DataStreaming call are only printed, and the run goes on.
    /// </summary>
    static int Main()
    {
        // IntPtr.Zero is passed as the user data of each callback, and no handler reads its
        // userData argument.
        Check("SetCalibrationStatusCB64", _api.SetCalibrationStatusCB64(Pointer(_calibrationStatus), IntPtr.Zero));
        Check("SetCalibrationDoneCB64", _api.SetCalibrationDoneCB64(Pointer(_calibrationDoneDelegate), IntPtr.Zero));
        Check("SetRawDataCB64", _api.SetRawDataCB64(Pointer(_rawData), IntPtr.Zero));
        Check("SetFixationCB64", _api.SetFixationCB64(Pointer(_fixation), IntPtr.Zero));
        Check("SetSaccadeCB64", _api.SetSaccadeCB64(Pointer(_saccade), IntPtr.Zero));
        Check("SetBlinkCB64", _api.SetBlinkCB64(Pointer(_blink), IntPtr.Zero));

        // Returning here skips Close, because the connection never opened.
        if (!Check("Open", _api.Open("Example")))
            return 1;

        int major, minor, build, device;
        if (Check("Version", _api.Version(out major, out minor, out build, out device)))
            Console.WriteLine("Server version {0}.{1} build {2}, device {3}", major, minor, build, device);

        int width, height;
        if (Check("CalibrationSize", _api.CalibrationSize(out width, out height)))
            Console.WriteLine("Calibration size {0} x {1}", width, height);

        // Asks for five calibration points. The wait's result is ignored, so after 5000 ms without
        // OnCalibrationDone the program moves on to streaming anyway. If StartCalibration fails,
        // there is no wait at all.
        if (Check("StartCalibration", _api.StartCalibration(5, PointLocationEnum.Full, false, EyeTypeEnum.Binocular, false, false, false)))
            _calibrationDone.WaitOne(5000);

        // Streaming lasts until the first blink or 5000 ms, whichever comes first. Meanwhile the
        // handlers print raw data, fixations and saccades.
        if (Check("DataStreaming", _api.DataStreaming(1)))
            _blinkReceived.WaitOne(5000);

        // Cleared before streaming is turned off, so that nothing arrives after it.
        _api.SetRawDataCB64(0, IntPtr.Zero);
        // Each Set...CB64 call clears its registration when given a pointer of 0. The two
        // calibration callbacks are not cleared here.
        _api.SetFixationCB64(0, IntPtr.Zero);
        _api.SetSaccadeCB64(0, IntPtr.Zero);
        _api.SetBlinkCB64(0, IntPtr.Zero);
        Check("DataStreaming", _api.DataStreaming(0));

        // Exit code 1 when Close fails, even after an otherwise successful run.
        return Check("Close", _api.Close()) ? 0 : 1;
    }

    /// <summary>
    /// Turns a delegate into the 64-bit numeric function pointer that the Set...CB64 calls take,
    /// through Marshal.GetFunctionPointerForDelegate.
    /// </summary>
    static Int64 Pointer(Delegate callback)
    {
        return Marshal.GetFunctionPointerForDelegate(callback).ToInt64();
    }

    /// <summary>
    /// Returns true for ApiError.NoError. Otherwise it asks the API for its last error text, prints
    /// the call name, the result and that text, for example "Open: &lt;result&gt; (&lt;text&gt;)",
    /// and returns false.
    /// </summary>
    static bool Check(string call, ApiError result)
    {
        if (result == ApiError.NoError)
            return true;

        string error;
        _api.GetLastError(out error);
        Console.WriteLine("{0}: {1} ({2})", call, result, error);
        return false;
    }

    static void OnCalibrationStatus(ref ServerCalibrationStatus data, IntPtr userData)
    {
        Console.WriteLine("Calibration point {0} at {1}, {2}", data.currentPoint, data.posX, data.posY);
    }

    /// <summary>
    /// The status arrives as an int and is printed as StopCalibration.CalibrationStatusEnum.
    /// Setting the event releases Main's wait after StartCalibration.
    /// </summary>
    static void OnCalibrationDone(ref int data, bool improvementSuggestion, IntPtr userData)
    {
        Console.WriteLine("Calibration done: {0}, improvement suggested: {1}",
            (StopCalibration.CalibrationStatusEnum)data, improvementSuggestion);
        _calibrationDone.Set();
    }

    /// <summary>
    /// Prints the combined gaze point and each eye's gaze position with the sample's timestamp.
    /// Nothing else is done with the sample.
    /// </summary>
    static void OnRawData(ref RawData data, IntPtr userData)
    {
        Console.WriteLine("Raw data at {0}: gaze {1}, {2}, left eye {3}, {4}, right eye {5}, {6}",
            data.timeStamp, data.intelliGazeX, data.intelliGazeY, data.leftEye.gazePositionX,
            data.leftEye.gazePositionY, data.rightEye.gazePositionX, data.rightEye.gazePositionY);
    }

    static void OnFixation(ref Fixation data, IntPtr userData)
    {
        Console.WriteLine("Fixation at {0} for {1} ms: {2}, {3}, dispersion {4}, {5}", data.timeStamp,
            data.duration, data.positionX, data.positionY, data.dispersionX, data.dispersionY);
    }

    static void OnSaccade(ref Saccade data, IntPtr userData)
    {
        Console.WriteLine("Saccade at {0} for {1} ms", data.timeStamp, data.duration);
    }

    static void OnBlink(ref Blink data, IntPtr userData)
    {
        Console.WriteLine("Blink at {0} for {1} ms: {2}, {3}", data.timeStamp, data.duration, data.positionX, data.positionY);
        // Ends Main's streaming wait. Later blinks set the already signalled event again with no
        // further effect.
        _blinkReceived.Set();
    }
}
