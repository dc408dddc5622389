using System;
using System.Runtime.InteropServices;

namespace Alea.Api
{
    /// <summary>
    /// BriviZaAPI interface
    /// </summary>
    [Guid("8F8C391C-DFB1-361E-ADED-EC7E42B02B49")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IEtApi
    {
        #region API Functions
        /// <summary>
        /// Opens and connects the server with client
        /// </summary>
        /// <param name="applicationKey">license key/equals project name</param>
        /// <param name="targetIP">IP address of server</param>
        /// <param name="targetPort">port of server</param>
        /// <param name="listenIP">IP address of client</param>
        /// <param name="listenPort">port of client</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError Open(string applicationKey, string targetIP, int targetPort, string listenIP, int listenPort);

        /// <summary>
        /// Opens and connects to a server, all other parameters are set by the default values
        /// </summary>
        /// <param name="applicationKey">license key/equals project name</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError Open(string applicationKey);
                
        /// <summary>
        /// Checks if the connection between client and server is open
        /// </summary>
        /// <param name="open">return if the connection is open or not</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError IsOpen(out bool open);

        /// <summary>
        /// close the client
        /// </summary>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError Close();

        /// <summary>
        /// get latest error as a string back
        /// </summary>
        /// <param name="error">string, containing last error</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError GetLastError(out string error);

        /// <summary>
        /// returns the version of the server and the api
        /// </summary>
        /// <param name="major">number</param>
        /// <param name="minor">number</param>
        /// <param name="build">number</param>
        /// <param name="device">type of server, software, tracking with briviza device, or tracking with e. g. smi gateway server
        ///                     0: software (1000), 1: server with device (1010), 2: server with gateway (1011)</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError Version(out int major, out int minor, out int build, out int device);

        /// <summary>
        /// starts the calibration
        /// </summary>
        /// <param name="noPoints">number of calibrationpoints</param>
        /// <param name="pointLocation">position of calibrationpoints on the screen</param>
        /// <param name="randomizePoints">wether the order of the calibrationspoints should be randomized</param>
		/// <param name="slowMode">Points are presented more "slowly", better for calibration @ students</param>
		/// <param name="audioFeedback">Enable audio feedback during calibration</param>
		/// <param name="eye">Left eye only, right eye only, both</param>
		/// <param name="skipBadPoints">true for skipping bad calibration points after two more tries</param> 
		/// <param name="backColor">Set the background color of calibration image</param>
		/// <param name="pointColor">Set the color of the calibration points</param>
		/// <param name="imageName">Name of the image to be used for calibration</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError PerformCalibration(int noPoints, PointLocationEnum pointLocation, bool randomizePoints, bool slowMode, bool audioFeedback, EyeTypeEnum eye, bool calibrationImprovement, bool skipBadPoints, bool autoCalibration, int backColor, int pointColor, string imageName);

		/// <summary>
		/// starts the calibration routine on server
		/// </summary>
		/// <param name="noPoints">number of points to calibrate</param>
		/// <param name="pointLocation">Standard for screen, bottom for tablets</param>
		/// <param name="randomizePoints">Randomize the order of the calibration points</param>
		/// <param name="eye">Left eye only, right eye only, both</param>
        /// <param name="calibrationImprovement"></param>
		/// <param name="skipBadPoints">Skip bad calibration points after two more tries</param> 
		/// <param name="autoCalibration">Automatically select GaussianChase or BlinkChase</param>
		/// <returns>if an error occurres, this error will be returned</returns>
        ApiError StartCalibration(int noPoints, PointLocationEnum pointLocation, bool randomizePoints, EyeTypeEnum eye, bool calibrationImprovement, bool skipBadPoints, bool autoCalibration);

		/// <summary>
		/// stops the calibration, only necessary for manual stop
		/// </summary>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError StopCalibration();

		/// <summary>
		/// mark the currently displayed calibration point as accepted or not
		/// </summary>
		/// <param name="isMoving">set the status to moving for manual calibration</param>
		/// <param name="isHot">area is hot</param>
		/// <param name="acceptPoint">if true a reaccept warning will shown</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError CalibrationStatus(bool isMoving, bool isHot, bool acceptPoint);

		/// <summary>
		/// load a existing calibration
		/// the server must be connected
		/// </summary>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError LoadCalibration(string profileName);

		/// <summary>
		/// save the current calibration under the profileName
		/// </summary>
		/// <param name="profileName">the name to save the current calibration under</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError SaveCalibration(string profileName);

		/// <summary>
		/// get the maximum possible calibration size
		/// </summary>
		/// <param name="width">the max width of calibration</param>
		/// <param name="heigth">the max height of calibration</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError CalibrationSize(out int width, out int heigth);

		/// <summary>
		/// shows the status window for manual calibration
		/// </summary>
		/// <param name="posX">the x position of the window</param>
		/// <param name="posY">the y position of the window</param>
		/// <param name="size">the size of the window</param>
		/// <param name="opacity">the opacity of the window</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError ShowStatusWindow(int posX, int posY, int size, int opacity);

		/// <summary>
		/// hides the manual calibration status window
		/// </summary>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError HideStatusWindow();

		/// <summary>
		/// stream data mode
		/// </summary>
		/// <param name="mode">the streaming mode 0=OFF, 1=60 Hz, 2=120 Hz, 3=240 Hz, 4=500 Hz</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError DataStreaming(int mode);

		/// <summary>
		/// set the address of a rawdata callback function
		/// </summary>
		/// <param name="address">address pointer of callback function</param>
		/// <param name="userData">This is called to test for added C# wrapper functionality</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError SetRawDataCB(int address, IntPtr userData);

        /// <summary>
        /// set the address of a fixation callback function
        /// </summary>
        /// <param name="address">address pointer of callback function</param>
        /// <param name="userData">This is called to test for added C# wrapper functionality</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError SetFixationCB(int address, IntPtr userData);

        /// <summary>
        /// set the address of a saccade callback function
        /// </summary>
        /// <param name="address">address pointer of callback function</param>
        /// <param name="userData">This is called to test for added C# wrapper functionality</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError SetSaccadeCB(int address, IntPtr userData);

        /// <summary>
        /// set the address of a blink callback function
        /// </summary>
        /// <param name="address">address pointer of callback function</param>
        /// <param name="userData">This is called to test for added C# wrapper functionality</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError SetBlinkCB(int address, IntPtr userData);

        /// <summary>
        /// set the address of a no event callback function
        /// </summary>
        /// <param name="address">address pointer of callback function</param>
        /// <param name="userData">This is called to test for added C# wrapper functionality</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError SetNoEventCB(int address, IntPtr userData);

        /// <summary>
        /// set the address of a blickfang activation callback function
        /// </summary>
        /// <param name="address">address pointer of callback function</param>
        /// <param name="userData">This is called to test for added C# wrapper functionality</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError SetBlickfangActivationCB(int address, IntPtr userData);

        /// <summary>
        /// set the address of a calibration status callback function
        /// </summary>
        /// <param name="address">address pointer of callback function</param>
        /// <param name="userData">This is called to test for added C# wrapper functionality</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError SetCalibrationStatusCB(int address, IntPtr userData);

        /// <summary>
        /// set the address of a calibration done callback function
        /// </summary>
        /// <param name="address">address pointer of callback function</param>
        /// <param name="userData">This is called to test for added C# wrapper functionality</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError SetCalibrationDoneCB(int address, IntPtr userData);

        /// <summary>
        /// set the address of an error callback function
        /// </summary>
        /// <param name="address">address pointer of callback function</param>
        /// <param name="userData">This is called to test for added C# wrapper functionality</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError SetErrorCB(int address, IntPtr userData);

        /// <summary>
        /// set the address of a general data callback function
        /// </summary>
        /// <param name="address">address pointer of callback function</param>
        /// <param name="userData">This is called to test for added C# wrapper functionality</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError SetGeneralDataCB(int address, IntPtr userData);

        /// <summary>
		/// add a blickfang
		/// </summary>
		/// <param name="blick">blickfang data</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError AddBlickfang(Blickfang blick);

		/// <summary>
		/// clear all blickfang informations
		/// </summary>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError ClearBlickfang();

		/// <summary>
        /// Exits the eyetracking server application
		/// </summary>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError ExitServer();

		/// <summary>
		/// set the correction point 
		/// </summary>
		/// <param name="targetX">the x position of the target window in pixel</param>
		/// <param name="targetY">the y position of the target window in pixel</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError SetCorrectionPoint(int targetX, int targetY);

		/// <summary>
		/// setting the blinking parameters for detection
		/// </summary>
		/// <param name="minDuration">Minimum blink duration for valid blink detection in milliseconds.</param>
		/// <param name="maxDuration">Maximum blink duration for valid blink detection in milliseconds. </param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError SetBlinkParameter(int minDuration, int maxDuration);

		/// <summary>
		/// getting the blinking parameters
		/// </summary>
		/// <param name="minDuration">Minimum blink duration for valid blink detection in milliseconds.</param>
		/// <param name="maxDuration">Maximum blink duration for valid blink detection in milliseconds. </param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError GetBlinkParameter(out int minDuration, out int maxDuration);

		/// <summary>
		/// setting the fixation parameters for detection
		/// </summary>
		/// <param name="minDuration">Minimum fixation duration for valid fixation detection in milliseconds</param>
		/// <param name="maxDispersion">Fixation positions must fall within this area to be considered to belong to one and the same fixation. Given in degrees of visual angle.</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError SetFixationParameter(int minDuration, int maxDispersion);

		/// <summary>
		/// getting the fixation parameters for detection
		/// </summary>
		/// <param name="minDuration">Minimum fixation duration for valid fixation detection in milliseconds</param>
		/// <param name="maxDispersion">Fixation positions must fall within this area to be considered to belong to one and the same fixation. Given in degrees of visual angle</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError GetFixationParameter(out int minDuration, out int maxDispersion);

		/// <summary>
		/// setting value of a general parameter
		/// </summary>
		/// <param name="ID">the identifier of the parameter to set</param>
		/// <param name="value">the value to set</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError SetGeneralParameter(int ID, double value);

		/// <summary>
		/// getting a general parameter
		/// </summary>
		/// <param name="ID">the identifier of the parameter to get</param>
		/// <param name="value">the returned value</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError GetGeneralParameter(out int ID, out double value);

        /// <summary>
        /// set the address of an eye gesture callback function
        /// </summary> 
        /// <param name="address">address pointer of callback function</param>
        /// <param name="userData">This is called to test for added C# wrapper functionality</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError SetEyeGestureCB(int address, IntPtr userData);

		/// <summary>
		/// eye gesture functions
		/// </summary>
		/// <param name="alphabetname">name of the eye gesture alphabet</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError LoadAlphabet(string alphabetname);

		/// <summary>
		/// add blickfang element
		/// </summary>
		/// <param name="id">This ID is provided when OnBlickfangHit event is triggered.</param>
		/// <param name="x">top left x-position in relative coordinates (position x= 0,5 equals center)</param>
		/// <param name="y">top left y-position in relative coordinates (position y= 0,5 equals center)</param>
		/// <param name="width">width in pixel</param>
		/// <param name="height">height in pixel</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError AddBlickfang(int id, int x, int y, int width, int height);

        /// <summary>
        /// set the address of an desktop event callback function
        /// </summary> 
        /// <param name="address">address pointer of callback function</param>
        /// <param name="userData">This is called to test for added C# wrapper functionality</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError SetDesktopEventCB(int address, IntPtr userData);
		
		/// <summary>
		/// calibration result
		/// </summary>
		/// <param name="P1">first Calibration Point</param>
		/// <param name="P2">Second Calibration Point</param>
		/// <param name="P3">Third Calibration Point</param>
		/// <param name="P4">Fourth Calibration Point</param>
		/// <param name="P5">Fifth Calibration Point</param>
		/// <param name="P6">Sixth Calibration Point</param>
		/// <param name="P7">Seventh Calibration Point</param>
		/// <param name="P8">Eighth Calibration Point</param>
		/// <param name="P9">Ninth Calibration Point</param>
		/// <param name="P10">Tenth Calibration Point</param>
		/// <param name="P11">Eleventh Calibration Point</param>
		/// <param name="P12">Twelfth Calibration Point</param>
		/// <param name="P13">Thirteenth Calibration Point</param>
		/// <param name="P14">Fourteenth Calibration Point</param>
		/// <param name="P15">Fifteenth Calibration Point</param>
		/// <param name="P16">Sixteenth Calibration Point</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError CalibrationResult(int P1, int P2, int P3, int P4, int P5, int P6, int P7, int P8, int P9, int P10, int P11, int P12, int P13, int P14, int P15, int P16);

        /// <summary>
        /// set the address of a calibration result callback function
        /// </summary> 
        /// <param name="address">address pointer of callback function</param>
        /// <param name="userData">This is called to test for added C# wrapper functionality</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError SetCalibrationResultCB(int address, IntPtr userData);

		/// <summary>
		/// get doubled (or uneven) general parameters
		/// </summary>
		/// <param name="ID">the identifier of the parameter to get</param>
		/// <param name="value">the returned value</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError GetGeneralParameter2(int ID, out double value);

        /// <summary>
        /// For dual monitor use only; to turn off the screen where the eyetracker isn't located.
        /// </summary>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError MonitorOff();

        /// <summary>
		/// calibration result (extended)
		/// </summary>
		/// <param name="P1l">first Calibration Point, left eye</param>
		/// <param name="P2l">Second Calibration Point, left eye</param>
		/// <param name="P3l">Third Calibration Point, left eye</param>
		/// <param name="P4l">Fourth Calibration Point, left eye</param>
		/// <param name="P5l">Fifth Calibration Point, left eye</param>
		/// <param name="P6l">Sixth Calibration Point, left eye</param>
		/// <param name="P7l">Seventh Calibration Point, left eye</param>
		/// <param name="P8l">Eighth Calibration Point, left eye</param>
		/// <param name="P9l">Ninth Calibration Point, left eye</param>
		/// <param name="P10l">Tenth Calibration Point, left eye</param>
		/// <param name="P11l">Eleventh Calibration Point, left eye</param>
		/// <param name="P12l">Twelfth Calibration Point, left eye</param>
		/// <param name="P13l">Thirteenth Calibration Point, left eye</param>
		/// <param name="P14l">Fourteenth Calibration Point, left eye</param>
		/// <param name="P15l">Fifteenth Calibration Point, left eye</param>
		/// <param name="P16l">Sixteenth Calibration Point, left eye</param>
		/// <param name="P1r">first Calibration Point,right eye</param>
		/// <param name="P2r">Second Calibration Point, right eye</param>
		/// <param name="P3r">Third Calibration Point, right eye</param>
		/// <param name="P4r">Fourth Calibration Point, right eye</param>
		/// <param name="P5r">Fifth Calibration Point, right eye</param>
		/// <param name="P6r">Sixth Calibration Point, right eye</param>
		/// <param name="P7r">Seventh Calibration Point, right eye</param>
		/// <param name="P8r">Eighth Calibration Point, right eye</param>
		/// <param name="P9r">Ninth Calibration Point, right eye</param>
		/// <param name="P10r">Tenth Calibration Point, right eye</param>
		/// <param name="P11r">Eleventh Calibration Point, right eye</param>
		/// <param name="P12r">Twelfth Calibration Point, right eye</param>
		/// <param name="P13r">Thirteenth Calibration Point, right eye</param>
		/// <param name="P14r">Fourteenth Calibration Point, right eye</param>
		/// <param name="P15r">Fifteenth Calibration Point, right eye</param>
		/// <param name="P16r">Sixteenth Calibration Point, right eye</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError CalibrationResultEx(int[] P1l, int[] P2l, int[] P3l, int[] P4l, int[] P5l, int[] P6l, int[] P7l, int[] P8l, int[] P9l, int[] P10l, int[] P11l, int[] P12l, int[] P13l, int[] P14l, int[] P15l, int[] P16l,
									 int[] P1r, int[] P2r, int[] P3r, int[] P4r, int[] P5r, int[] P6r, int[] P7r, int[] P8r, int[] P9r, int[] P10r, int[] P11r, int[] P12r, int[] P13r, int[] P14r, int[] P15r, int[] P16r);

        /// <summary>
		/// proves if the server sends the ack-message
		/// </summary>
		/// <param name="id">currently not used</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError SystemMessage(int id);

		/// <summary>
		/// lets the server send the message given
		/// </summary>
		/// <param name="message">the string to send to the server (has to start with the character '#')</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError SendTrigger(string message);

        /// <summary>
		/// start or stop the data recording functionality
		/// </summary>
		/// <param name="start">start = true, stop = false</param>
		/// <returns>if an error occurres, this error will be returned</returns>
		ApiError RecordData(bool start);

        /// <summary>
        /// set the address of an extended calibration result callback function
        /// </summary> 
        /// <param name="address">address pointer of callback function</param>
        /// <param name="userData">This is called to test for added C# wrapper functionality</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError SetCalibrationResultExCB(int address, IntPtr userData);

        #region callback functions (added "64" functions)

        /// <summary>
        /// set the address of a rawdata callback function (64 bit version)
        /// </summary>
        ApiError SetRawDataCB64(Int64 address, IntPtr userData);

        /// <summary>
        /// set the address of a fixation callback function (64 bit version)
        /// </summary>
        ApiError SetFixationCB64(Int64 address, IntPtr userData);

        /// <summary>
        /// set the address of a saccade callback function (64 bit version)
        /// </summary>
        ApiError SetSaccadeCB64(Int64 address, IntPtr userData);

        /// <summary>
        /// set the address of a blink callback function (64 bit version)
        /// </summary>
        ApiError SetBlinkCB64(Int64 address, IntPtr userData);

        /// <summary>
        /// set the address of a no event callback function (64 bit version)
        /// </summary>
        ApiError SetNoEventCB64(Int64 address, IntPtr userData);

        /// <summary>
        /// set the address of a blickfang activation callback function (64 bit version)
        /// </summary>
        ApiError SetBlickfangActivationCB64(Int64 address, IntPtr userData);

        /// <summary>
        /// set the address of a calibration status callback function (64 bit version)
        /// </summary>
        ApiError SetCalibrationStatusCB64(Int64 address, IntPtr userData);

        /// <summary>
        /// set the address of a calibration done callback function (64 bit version)
        /// </summary>
        ApiError SetCalibrationDoneCB64(Int64 address, IntPtr userData);

        /// <summary>
        /// set the address of an error callback function (64 bit version)
        /// </summary>
        ApiError SetErrorCB64(Int64 address, IntPtr userData);

        /// <summary>
        /// set the address of a general data callback function (64 bit version)
        /// </summary>
        ApiError SetGeneralDataCB64(Int64 address, IntPtr userData);

        /// <summary>
        /// set the address of an desktop event callback function (64 bit version)
        /// </summary>
        ApiError SetDesktopEventCB64(Int64 address, IntPtr userData);

        /// <summary>
        /// set the address of a calibration result callback function (64 bit version)
        /// </summary>
        ApiError SetCalibrationResultCB64(Int64 address, IntPtr userData);

        /// <summary>
        /// set the address of an extended calibration result callback function (64 bit version)
        /// </summary>
        ApiError SetCalibrationResultExCB64(Int64 address, IntPtr userData);

        /// <summary>
        /// set the address of an eye gesture callback function (64 bit version)
        /// </summary>
        ApiError SetEyeGestureCB64(Int64 address, IntPtr userData);

        /// <summary>
        /// set the address of a system message callback function (64 bit version)
        /// </summary>
        ApiError SetSystemMessageCB64(Int64 address, IntPtr userData);

        /// <summary>
        /// set the address of a system message callback function
        /// </summary> 
        /// <param name="address">address pointer of callback function</param>
        /// <param name="userData">This is called to test for added C# wrapper functionality</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError SetSystemMessageCB(int address, IntPtr userData);

        /// <summary>
        /// set the address of an eye status callback function (64 bit version)
        /// </summary>
        ApiError SetEyeStatusCB64(Int64 address, IntPtr userData);

        /// <summary>
        /// set the address of an eye status callback function
        /// </summary> 
        /// <param name="address">address pointer of callback function</param>
        /// <param name="userData">This is called to test for added C# wrapper functionality</param>
        /// <returns>if an error occurres, this error will be returned</returns>
        ApiError SetEyeStatusCB(int address, IntPtr userData);
        #endregion

        #endregion

    }
}
