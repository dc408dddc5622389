/*
 * Implements a client for an eye-tracking server reached through an EtSocket. Each public command
 * builds an EtPacket, sends it, blocks until a reply arrives or a timeout passes, and then checks
 * that reply. Replies arrive on the socket's PacketReceived event. There, PacketReceivedHandler
 * hands streaming samples and server-initiated notices to native callbacks, and passes every other
 * packet to the waiting command through _lastPacket, _waitPacket and _packetMutex. All commands
 * share that one slot and event, so a reply is matched to a command only by arriving while it
 * waits. Every command returns ApiError.NotOpen until Open has created the socket.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Security.Permissions;
using System.Runtime.InteropServices;

namespace Alea.Api
{
    [ComVisible(true)]
    public partial class EtApi : IEtApi
    {
        /// <summary>
        /// Non-null from early in Open until Close. Every command tests only this field, so Version
        /// and StatusStreaming can already run inside Open before _isOpen is set.
        /// </summary>
        EtSocket _socket;
        /// <summary>
        /// Holds the latest packet that was not streaming, carried no Error payload and was not
        /// taken by a notice callback. PacketReceivedHandler writes it and the waiting command
        /// reads it, both while holding _packetMutex.
        /// </summary>
        EtPacket _lastPacket;
        AutoResetEvent _waitPacket;     // reset before each command: a late reply to an earlier one must not answer it
        /// <summary>
        /// Keeps the handler from replacing _lastPacket while a command is still checking its
        /// header and reading payload fields. It is created in Open, then closed and set to null in
        /// Close.
        /// </summary>
        Mutex _packetMutex;
        /// <summary>
        /// Text of the most recent failure. Each failing call overwrites it, and it is never
        /// cleared on success, so it can describe an older error.
        /// </summary>
        String _lastError;
        /// <summary>
        /// Set only after ExitServer gets an Ack. It tells Close to skip the streaming-off and
        /// disconnect commands, and Close clears it again.
        /// </summary>
        bool _isExitServer = false;
        /// <summary>
        /// Becomes true only at the end of a fully successful Open, after the key, version and
        /// status-streaming steps. Close sends its shutdown commands only while this is true and
        /// _isExitServer is false.
        /// </summary>
        bool _isOpen = false;

        /// <summary>
        /// These native callbacks are wrapped by the *CB64 setters. A null field means no callback,
        /// and the packets meant for it are then skipped. Each callback is invoked with its own
        /// user-data pointer from the matching _user*Data field.
        /// </summary>
        RawDataDelegate _rawDataDelegate;
        FixationDelegate _fixationDelegate;
        SaccadeDelegate _saccadeDelegate;
        BlinkDelegate _blinkDelegate;
        NoEventDelegate _noEventDelegate;
        CalibrationStatusDelegate _calibrationDelegate;
        ErrorDelegate _errorDelegate;
        CalibrationDoneDelegate _calibrationDone;
        BlickfangDelegate _blickfangActivated;
        GeneralDataDelegate _generalDataDelegate;
        EyeGestureDelegate _eyeGestureDelegate;
        DesktopEventDelegate _desktopEventDelegate;
        ResultCalibrationDelegate _resultCalibrationDelegate;
        ResultCalibrationExDelegate _resultCalibrationExDelegate;
        SystemMessageDelegate _systemMessageDelegate;
        EyeStatusDelegate _eyestatusDelegate;
        /// <summary>
        /// Working range reported by the server, refreshed each time StatusStreaming turns status
        /// streaming on. It stays at the default 0.0 until then.
        /// </summary>
        double _workingRangeX;
        double _workingRangeY;
        double _workingRangeZ;

        /// <summary>
        /// Routes each received packet, with the checks run in order. Streaming packets go to
        /// ProcessStreamPackets. Any packet carrying an Error payload goes only to the error
        /// callback, so it never wakes a waiting command. Command packets of six notice types go to
        /// their callbacks. Everything else becomes the reply for whichever command is waiting.
        /// </summary>
        private void PacketReceivedHandler(object sender, EtPacketReceivedArgs e)
        {
            // Streaming is tested first, so a streaming packet is dispatched by its command type
            // even if it also carries an Error payload.
            if (e.Packet.Header.PacketType == Header.PacketTypeEnum.Streaming)
            {
                ProcessStreamPackets(e.Packet);
                return;
            }
            // A packet with an Error payload ends here whether or not an error callback is set.
            // The command waiting for a reply then runs into its timeout unless another packet
            // arrives.
            if( e.Packet.Error != null )
            {
                ProcessErrorPacket(e.Packet);
                return;
            }
            // These branches match only PacketType Command. The Ack and Error replies to this
            // client's own StopCalibration, CalibrationResult or SystemMessage commands have other
            // packet types, so they fall through to the final else.
            if( (e.Packet.Header.PacketType == Header.PacketTypeEnum.Command) &&
                (e.Packet.Header.CommandType == Header.CommandTypeEnum.StopCalibration) )
            {
                // If no calibration-done callback is set, this branch still counts as chosen. The
                // packet is then dropped, neither passed on nor stored in _lastPacket. The same
                // holds for each notice branch below.
                if( _calibrationDone != null ) {

                    // The enum status is copied into an Int32 local and passed by ref. Any change
                    // the callback makes to it is not read back.
                    Int32 status = (Int32)e.Packet.StopCalibration.Status;
                    bool improvement = e.Packet.StopCalibration.ImprovementSuggested;
                    _calibrationDone(ref status, improvement, _userCalDoneData);
                    return;
                }
            }
            else if ((e.Packet.Header.PacketType == Header.PacketTypeEnum.Command) &&
                (e.Packet.Header.CommandType == Header.CommandTypeEnum.CalibrationStatusServer))
            {
                if (_calibrationDelegate != null)
                {
                    // The notice fields are copied into a fresh ServerCalibrationStatus struct.
                    // ProcessStreamPackets builds the same struct when this type arrives as a
                    // streaming packet.
                    ServerCalibrationStatus status = new ServerCalibrationStatus();
                    status.acceptWarning    = e.Packet.CalibrationStatusServer.AcceptWarning;
                    status.currentPoint     = e.Packet.CalibrationStatusServer.CurrentPoint;
                    status.posX             = e.Packet.CalibrationStatusServer.PositionX;
                    status.posY             = e.Packet.CalibrationStatusServer.PositionY;
                    status.fixation         = e.Packet.CalibrationStatusServer.Fixation;

                    _calibrationDelegate(ref status, _userCalStatusData);
                    return;

                }
            }
            else if ((e.Packet.Header.PacketType == Header.PacketTypeEnum.Command) &&
                (e.Packet.Header.CommandType == Header.CommandTypeEnum.CalibrationResult))
            {
                if (_resultCalibrationDelegate != null)
                {
                    // Copies the sixteen per-point values P1 to P16 from the notice.
                    // CalibrationResult further down sends the same sixteen fields from client to
                    // server.
                    ServerCalibrationResult result = new ServerCalibrationResult();

                    result.P1   = e.Packet.CalibrationResult.P1;
                    result.P2   = e.Packet.CalibrationResult.P2;
                    result.P3   = e.Packet.CalibrationResult.P3;
                    result.P4   = e.Packet.CalibrationResult.P4;
                    result.P5   = e.Packet.CalibrationResult.P5;
                    result.P6   = e.Packet.CalibrationResult.P6;
                    result.P7   = e.Packet.CalibrationResult.P7;
                    result.P8   = e.Packet.CalibrationResult.P8;
                    result.P9   = e.Packet.CalibrationResult.P9;
                    result.P10  = e.Packet.CalibrationResult.P10;
                    result.P11  = e.Packet.CalibrationResult.P11;
                    result.P12  = e.Packet.CalibrationResult.P12;
                    result.P13  = e.Packet.CalibrationResult.P13;
                    result.P14  = e.Packet.CalibrationResult.P14;
                    result.P15  = e.Packet.CalibrationResult.P15;
                    result.P16  = e.Packet.CalibrationResult.P16;

                    _resultCalibrationDelegate(ref result, _userResultCalData);
                    return;

                }
            }
            else if ((e.Packet.Header.PacketType == Header.PacketTypeEnum.Command) &&
                (e.Packet.Header.CommandType == Header.CommandTypeEnum.CalibrationResultEx))
            {
                if (_resultCalibrationExDelegate != null)
                {
                    // The left-eye values P1l to P16l are assigned first, then the right-eye
                    // values P1r to P16r. The arrays are passed on as references and are not sized
                    // or checked here.
                    ServerCalibrationResultEx result = new ServerCalibrationResultEx();

                    result.P1l = e.Packet.CalibrationResultEx.P1Left;
                    result.P2l = e.Packet.CalibrationResultEx.P2Left;
                    result.P3l = e.Packet.CalibrationResultEx.P3Left;
                    result.P4l = e.Packet.CalibrationResultEx.P4Left;
                    result.P5l = e.Packet.CalibrationResultEx.P5Left;
                    result.P6l = e.Packet.CalibrationResultEx.P6Left;
                    result.P7l = e.Packet.CalibrationResultEx.P7Left;
                    result.P8l = e.Packet.CalibrationResultEx.P8Left;
                    result.P9l = e.Packet.CalibrationResultEx.P9Left;
                    result.P10l = e.Packet.CalibrationResultEx.P10Left;
                    result.P11l = e.Packet.CalibrationResultEx.P11Left;
                    result.P12l = e.Packet.CalibrationResultEx.P12Left;
                    result.P13l = e.Packet.CalibrationResultEx.P13Left;
                    result.P14l = e.Packet.CalibrationResultEx.P14Left;
                    result.P15l = e.Packet.CalibrationResultEx.P15Left;
                    result.P16l = e.Packet.CalibrationResultEx.P16Left;

                    result.P1r = e.Packet.CalibrationResultEx.P1Right;
                    result.P2r = e.Packet.CalibrationResultEx.P2Right;
                    result.P3r = e.Packet.CalibrationResultEx.P3Right;
                    result.P4r = e.Packet.CalibrationResultEx.P4Right;
                    result.P5r = e.Packet.CalibrationResultEx.P5Right;
                    result.P6r = e.Packet.CalibrationResultEx.P6Right;
                    result.P7r = e.Packet.CalibrationResultEx.P7Right;
                    result.P8r = e.Packet.CalibrationResultEx.P8Right;
                    result.P9r = e.Packet.CalibrationResultEx.P9Right;
                    result.P10r = e.Packet.CalibrationResultEx.P10Right;
                    result.P11r = e.Packet.CalibrationResultEx.P11Right;
                    result.P12r = e.Packet.CalibrationResultEx.P12Right;
                    result.P13r = e.Packet.CalibrationResultEx.P13Right;
                    result.P14r = e.Packet.CalibrationResultEx.P14Right;
                    result.P15r = e.Packet.CalibrationResultEx.P15Right;
                    result.P16r = e.Packet.CalibrationResultEx.P16Right;

                    _resultCalibrationExDelegate(ref result, _userResultCalExData);
                    return;

                }
            }
             else if ((e.Packet.Header.PacketType == Header.PacketTypeEnum.Command) &&
                (e.Packet.Header.CommandType == Header.CommandTypeEnum.DesktopEvent))
            {
                if (_desktopEventDelegate != null)
                {
                    // Timestamp and Type are cast to Int32 for the DesktopData struct. Parameter
                    // is passed as held in the payload.
                    DesktopData data = new DesktopData();
                    data.timeStamp = (Int32)e.Packet.DesktopEvent.Timestamp;
                    data.parameter = e.Packet.DesktopEvent.Parameter;
                    data.type = (Int32)e.Packet.DesktopEvent.Type;

                    _desktopEventDelegate (ref data, _userDesktopEventData);
                    return;
                }

            }
            else if ((e.Packet.Header.PacketType == Header.PacketTypeEnum.Command) &&
                     (e.Packet.Header.CommandType == Header.CommandTypeEnum.SystemMessage))
            {
                if (_systemMessageDelegate != null)
                {
                    // Only the MessageID reaches the callback. The SystemMessage method sends a
                    // MessageID to the server in the same payload type.
                    Int32 status = e.Packet.SystemMessage.MessageID;
                    _systemMessageDelegate(ref status, _userSystemMessageData);
                    return;
                }

            }
            else
            {
                // Hands the packet to the waiting command. The mutex keeps a reader from using a
                // reference that is being swapped, and Set wakes one WaitOne. If no command is
                // waiting, the event stays signalled until the next Reset, and a later packet
                // simply replaces this one.
                _packetMutex.WaitOne();
                _lastPacket = e.Packet;
                _waitPacket.Set();
                _packetMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Passes the ErrorType of an error packet, cast to Int32, to the native error callback
        /// together with _userErrorData. Does nothing when no error callback is set.
        /// </summary>
        private void ProcessErrorPacket(EtPacket packet)
        {
            if (_errorDelegate != null && packet.Error != null)
            {
                Int32 error = (Int32)packet.Error.ErrorType;

                // Trigger Error CB
                _errorDelegate(ref error, _userErrorData);
            }
        }

        /// <summary>
        /// Dispatches a streaming packet to the native callback for its command type. Each case
        /// needs both the callback and the matching payload to be non-null. It copies the payload
        /// into a fresh struct and passes it by ref with that callback's user-data pointer. Command
        /// types without a case are ignored. The link demand asks for unmanaged-code permission
        /// from the immediate caller, PacketReceivedHandler.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        private void ProcessStreamPackets(EtPacket packet)
        {
            switch(packet.Header.CommandType)
            { 
                case Header.CommandTypeEnum.RawDataSample:
                    if( _rawDataDelegate != null && packet.RawDataSample != null)
                    {
                        RawData data = new RawData();

                        // Only the timestamp needs a cast to Int32. The left-eye, right-eye and
                        // head blocks then fill the nested structs of RawData field by field.
                        data.timeStamp = (Int32)packet.RawDataSample.Timestamp;
                        data.leftEye.eyeballConfidence      = packet.RawDataSample.LeftEyeballConfidence;
                        data.leftEye.eyeballPosX            = packet.RawDataSample.LeftEyeballPosX;
                        data.leftEye.eyeballPosY            = packet.RawDataSample.LeftEyeballPosY;
                        data.leftEye.eyeballPosZ            = packet.RawDataSample.LeftEyeballPosZ;
                        data.leftEye.gazePositionConfidence = packet.RawDataSample.LeftGazeConfidence;
                        data.leftEye.gazePositionX          = packet.RawDataSample.LeftGazePositionX;
                        data.leftEye.gazePositionY          = packet.RawDataSample.LeftGazePositionY;
                        data.leftEye.gazeVectorConfidence   = packet.RawDataSample.LeftGazeVectorConfidence;
                        data.leftEye.gazeVectorX            = packet.RawDataSample.LeftGazeVectorX;
                        data.leftEye.gazeVectorY            = packet.RawDataSample.LeftGazeVectorY;
                        data.leftEye.gazeVectorZ            = packet.RawDataSample.LeftGazeVectorZ;
                        data.leftEye.pupilDiameter          = packet.RawDataSample.LeftPupilDiameter;

                        data.rightEye.eyeballConfidence     = packet.RawDataSample.RightEyeballConfidence;
                        data.rightEye.eyeballPosX           = packet.RawDataSample.RightEyeballPosX;
                        data.rightEye.eyeballPosY           = packet.RawDataSample.RightEyeballPosY;
                        data.rightEye.eyeballPosZ           = packet.RawDataSample.RightEyeballPosZ;
                        data.rightEye.gazePositionConfidence= packet.RawDataSample.RightGazeConfidence;
                        data.rightEye.gazePositionX         = packet.RawDataSample.RightGazePositionX;
                        data.rightEye.gazePositionY         = packet.RawDataSample.RightGazePositionY;
                        data.rightEye.gazeVectorConfidence  = packet.RawDataSample.RightGazeVectorConfidence;
                        data.rightEye.gazeVectorX           = packet.RawDataSample.RightGazeVectorX;
                        data.rightEye.gazeVectorY           = packet.RawDataSample.RightGazeVectorY;
                        data.rightEye.gazeVectorZ           = packet.RawDataSample.RightGazeVectorZ;
                        data.rightEye.pupilDiameter         = packet.RawDataSample.RightPupilDiameter;

                        data.head.headPitch                 = packet.RawDataSample.HeadPitch;
                        data.head.headPoseConfidence        = packet.RawDataSample.HeadPoseConfidence;
                        data.head.headPosX                  = packet.RawDataSample.HeadPositionX;
                        data.head.headPosY                  = packet.RawDataSample.HeadPositionY;
                        data.head.headPosZ                  = packet.RawDataSample.HeadPositionZ;
                        data.head.headRoll                  = packet.RawDataSample.HeadRoll;
                        data.head.headRotationSpeedX        = packet.RawDataSample.HeadRotationSpeedX;
                        data.head.headRotationSpeedY        = packet.RawDataSample.HeadRotationSpeedY;
                        data.head.headRotationSpeedZ        = packet.RawDataSample.HeadRotationSpeedZ;
                        data.head.headSpeedConfidence       = packet.RawDataSample.HeadSpeedConfidence;
                        data.head.headTranslationSpeedX     = packet.RawDataSample.HeadTranslationSpeedX;
                        data.head.headTranslationSpeedY     = packet.RawDataSample.HeadTranslationSpeedY;
                        data.head.headTranslationSpeedZ     = packet.RawDataSample.HeadTranslationSpeedZ;
                        data.head.headYaw                   = packet.RawDataSample.HeadYaw;

                        // The IntelliGaze pair sits at the top level of RawData, outside the
                        // per-eye and head blocks.
                        data.intelliGazeX                   = packet.RawDataSample.IntelliGazeX;
                        data.intelliGazeY                   = packet.RawDataSample.IntelliGazeY;

                        _rawDataDelegate(ref data, _userRawData);
                    }
                    break;
                case Header.CommandTypeEnum.FixationEvent:
                    if (_fixationDelegate != null && packet.FixationEvent != null)
                    {
                        Fixation data = new Fixation();

                        // A fixation carries position, dispersion and duration, all copied as they
                        // are, plus the Int32 timestamp.
                        data.timeStamp          = (Int32)packet.FixationEvent.Timestamp;
                        data.dispersionX        = packet.FixationEvent.DispersionX;
                        data.dispersionY        = packet.FixationEvent.DispersionY;
                        data.duration           = packet.FixationEvent.Duration;
                        data.positionX          = packet.FixationEvent.PositionX ;
                        data.positionY          = packet.FixationEvent.PositionY;

                        _fixationDelegate(ref data, _userFixationData);
                    }
                    break;
                case Header.CommandTypeEnum.SaccadeEvent:
                    if (_saccadeDelegate != null && packet.SaccadeEvent != null)
                    {
                        Saccade data = new Saccade();

                        // A saccade carries only a timestamp and a duration. No position is
                        // forwarded.
                        data.timeStamp          = (int)packet.SaccadeEvent.Timestamp;
                        data.duration           = packet.SaccadeEvent.Duration;

                        _saccadeDelegate(ref data, _userSaccadeData);
                    }
                    break;
                case Header.CommandTypeEnum.BlinkEvent:
                    if (_blinkDelegate != null && packet.BlinkEvent != null)
                    {
                        Blink data = new Blink();

                        // A blink carries a duration and a position as well as the timestamp.
                        data.timeStamp      = (Int32)packet.BlinkEvent.Timestamp;
                        data.duration       = packet.BlinkEvent.Duration;
                        data.positionX      = packet.BlinkEvent.PositionX;
                        data.positionY      = packet.BlinkEvent.PositionY;

                        _blinkDelegate(ref data, _userBlinkData);
                    }
                    break;
                case Header.CommandTypeEnum.NoEvent:
                    if (_noEventDelegate != null && packet.NoEvent != null)
                    {
                        NoEventData data = new NoEventData();

                        // A NoEvent sample carries only a timestamp, yet its callback is still
                        // invoked for every such packet.
                        data.timeStamp = (Int32)packet.NoEvent.Timestamp;

                        _noEventDelegate(ref data, _userNoEventData);
                    }
                    break;
                case Header.CommandTypeEnum.CalibrationStatusServer:
                   
                    // Calibration status can also arrive as a streaming packet. This path and the
                    // Command path in PacketReceivedHandler both call _calibrationDelegate with
                    // _userCalStatusData.
                    if( _calibrationDelegate != null && packet.CalibrationStatusServer != null )
                    {
                        ServerCalibrationStatus status = new ServerCalibrationStatus();

                        status.acceptWarning = packet.CalibrationStatusServer.AcceptWarning;
                        status.currentPoint = packet.CalibrationStatusServer.CurrentPoint;
                        status.fixation = packet.CalibrationStatusServer.Fixation;
                        status.posX = packet.CalibrationStatusServer.PositionX;
                        status.posY = packet.CalibrationStatusServer.PositionY;

                        _calibrationDelegate(ref status, _userCalStatusData);
                    }
                    break;
                case Header.CommandTypeEnum.BlickfangEvent:
                    if (_blickfangActivated != null && packet.BlickfangEvent != null)
                    {
                        Blickfang data = new Blickfang();

                        // The id, x, y, width and height mirror the fields AddBlickfang sends to
                        // the server.
                        data.id     = packet.BlickfangEvent.ID;
                        data.x      = packet.BlickfangEvent.X;
                        data.y      = packet.BlickfangEvent.Y;
                        data.width  = packet.BlickfangEvent.Width;
                        data.height = packet.BlickfangEvent.Height;

                        _blickfangActivated(ref data, _userBlickData);
                    }
                    break;
                case Header.CommandTypeEnum.GeneralDataEvent:
                    if (_generalDataDelegate != null && packet.GeneralEvent != null )
                    {                  
                        // Unlike the struct-based callbacks, the general-data callback takes both
                        // the id and the string by ref.
                        Int32 id        = packet.GeneralEvent.ID;
                        String data     = packet.GeneralEvent.Data;

                        _generalDataDelegate(ref id, ref data, _userGeneralData);
                    }
                    break;
                case Header.CommandTypeEnum.EyeStatusEvent:
                    // This case tests the EyePosition payload rather than a payload named after
                    // the command type.
                    if (_eyestatusDelegate != null && packet.EyePosition != null)
                    {
                        EyeStatus  status = new EyeStatus();

                        status.leftEyeX =  packet.EyePosition.LeftEyeX;
                        status.leftEyeY =  packet.EyePosition.LeftEyeY;
                        status.leftEyeZ =  packet.EyePosition.LeftEyeZ;
                        status.rightEyeX = packet.EyePosition.RightEyeX;
                        status.rightEyeY = packet.EyePosition.RightEyeY;
                        status.rightEyeZ = packet.EyePosition.RightEyeZ;

                        // Trigger Eyestatus CB
                        _eyestatusDelegate(ref status, _userEyeStatusData);
                    }
                    break;
                case Header.CommandTypeEnum.EyeGestureEvent:
                    if (_eyeGestureDelegate != null && packet.EyeGestureEvent != null)
                    {

                        // Only the gesture's Action value is forwarded to the callback.
                        EyeGesture gesture = new EyeGesture();

                        gesture.Action = packet.EyeGestureEvent.Action;

                        _eyeGestureDelegate(ref gesture, _userEyeGestureData);
                    } break;
            }
        }
        
        #region IEtApi Members

        /// <summary>
        /// Connects with explicit endpoints: the target address and port go to Address1/Port1, and
        /// the listen address and port go to Address2/Port2. Open then sends the application key
        /// and waits up to _openTimeout, checks the server version, and turns on status streaming.
        /// Any failure records _lastError, calls Close and returns that step's code, so a failed
        /// Open leaves _socket null.
        /// </summary>
        public ApiError Open (string applicationKey, string targetIP, Int32 targetPort, string listenIP, Int32 listenPort)
        {
            // Any earlier connection is torn down first. On a fresh instance Close just returns
            // ApiError.NotOpen, and that result is ignored.
            this.Close();

            _socket = new EtSocket();
            _socket.Address2 = listenIP;
            _socket.Port2 = listenPort;
            _socket.Address1 = targetIP;
            _socket.Port1 = targetPort;
            // On this failure the event and mutex do not exist yet, so Close only has the socket
            // to release.
            if( _socket.Open(false) == false )
            {
                _lastError = "EtApi: failed open ip address:port " +
                    listenIP.ToString() + ":" + listenPort.ToString();
                this.Close();
                return ApiError.IPAddress;
            }
            
            // The event and mutex are created before the handler is subscribed, because
            // PacketReceivedHandler uses both. The event starts unsignalled, so no Reset is needed
            // before the key is sent.
            _waitPacket = new AutoResetEvent(false);
            _packetMutex = new Mutex();
            _socket.PacketReceived += new EtSocket.EtPacketEventHandler(PacketReceivedHandler);

            // create packet
            EtPacket p = new EtPacket();
            // p.ApplicationKey is written only after CreatePayload has been called for this
            // command type.
            p.CreatePayload(Header.CommandTypeEnum.ApplicationKey);

            // create header data
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            // create command payload
            p.ApplicationKey.Key = applicationKey;
            
            // Check if we were able to send application key packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                this.Close();
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_openTimeout, false) == false)
            {
                // _openTimeout is 1000 ms against 3000 ms for later commands, so a missing server
                // is reported sooner on this first exchange.
                _lastError = "EtApi: timeout while waiting for et server";
                this.Close();
                return ApiError.Timeout;
            }

            // Verify application key response
            _packetMutex.WaitOne();

            // A reply is accepted only if it carries an ApplicationKey payload and has type Ack or
            // Error. Any other packet that woke the wait, such as an unrelated one arriving first,
            // gives ApiError.Ack. The mutex is released on every exit before Close runs.
            if (_lastPacket.ApplicationKey == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting application key ACK packet";
                _packetMutex.ReleaseMutex();
                this.Close();
                return ApiError.Ack;
            }

            // An Error-type reply to the key is reported as ApiError.Server, which is distinct
            // from ApiError.Ack for a malformed reply.
            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the application key command";
                _packetMutex.ReleaseMutex();
                this.Close();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            // Verify server version
            { 
                ApiError res;
                Int32 major, minor, build, device;

                // Version runs here while _isOpen is still false. It needs only _socket, the event
                // and the mutex, all of which are set above.
                res = this.Version(out major, out minor, out build, out device);
                if( ApiError.NoError != res)
                {
                    _lastError = "EtApi: can't verify server version";
                    this.Close();
                    return res;
                }
                   
                // Only major version 1 is compared. Version 1.1 is rejected, while 1.2 and 2.0
                // pass. Version 0.9 also passes, because the check requires major == 1.
                if( ( major == 1) && (minor < 2))
                {
                    _lastError = "EtApi: server version 1.2 or higher is required";
                    this.Close();
                    return ApiError.Version;
                }
            } 

            // Turn on status data streaming
            {
                // StatusStreaming(1) also fetches and caches the working range, so a failing range
                // query fails Open too. The _lastError written inside that call is kept and
                // nothing new is written here.
                ApiError res = StatusStreaming(1);
                if( res != ApiError.NoError)
                {
                    this.Close();
                    return res;
                }
            } 

            // Reached only when every step succeeded. From here on, Close sends the shutdown
            // commands.
            _isOpen = true;
            return ApiError.NoError;
        }

        /// <summary>
        /// Runs the same handshake as the five-argument Open, but the EtSocket keeps its own
        /// default endpoints. On failure, the error message reads the listen endpoint back from
        /// _socket.ListenEP.
        /// </summary>
        public ApiError Open(string applicationKey)
        {
            this.Close();
            _socket = new EtSocket();
            if (_socket.Open(false) == false)
            {
                _lastError = "EtApi: failed open ip address:port " +
                    _socket.ListenEP.Address.ToString() + ":" + _socket.ListenEP.Port.ToString();
                this.Close();
                return ApiError.IPAddress;
            }

            // As in the other Open, the handler is attached only after the event and mutex it uses
            // exist.
            _waitPacket = new AutoResetEvent(false);
            _packetMutex = new Mutex();
            _socket.PacketReceived += new EtSocket.EtPacketEventHandler(PacketReceivedHandler);

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.ApplicationKey);

            // create header data
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            // create command payload
            p.ApplicationKey.Key = applicationKey;

            // Check if we were able to send application key packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                this.Close();
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_openTimeout, false) == false)
            {
                // This wait also uses the shorter _openTimeout rather than _timeout.
                _lastError = "EtApi: timeout while waiting for et server";
                this.Close();
                return ApiError.Timeout;
            }

            // Verify application key response
            _packetMutex.WaitOne();

            // The same reply rules apply as in the other Open: an ApplicationKey payload with type
            // Ack or Error, and the mutex released before Close on each exit.
            if (_lastPacket.ApplicationKey == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting application key ACK packet";
                _packetMutex.ReleaseMutex();
                this.Close();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the application key command";
                _packetMutex.ReleaseMutex();
                this.Close();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            // Verify server version
            {
                ApiError res;
                Int32 major, minor, build, device;

                res = this.Version(out major, out minor, out build, out device);
                if (ApiError.NoError != res)
                {
                    _lastError = "EtApi: can't verify server version";
                    this.Close();
                    return res;
                }

                // Major 1 with a minor below 2 fails with ApiError.Version. Any other major value
                // passes.
                if ((major == 1) && (minor < 2))
                {
                    _lastError = "EtApi: server version 1.2 or higher is required";
                    this.Close();
                    return ApiError.Version;
                }
            }

            // Turn on status data streaming
            {
                // Status streaming and the cached working range are set up exactly as in the other
                // Open.
                ApiError res = StatusStreaming(1);
                if (res != ApiError.NoError)
                {
                    this.Close();
                    return res;
                }
            }

            _isOpen = true;
            return ApiError.NoError;
        }

        /// <summary>
        /// Reports whether a socket exists, not whether Open finished. It returns true during
        /// Open's handshake and after ExitServer, and false after a failed Open or after Close. The
        /// method itself always returns ApiError.NoError.
        /// </summary>
        public ApiError IsOpen(out bool open)
        {
            open = (_socket == null) ? false : true;

            return ApiError.NoError;
        }
        /// <summary>
        /// Tears the connection down. If Open completed and no ExitServer succeeded, it first turns
        /// data and status streaming off and sends ClientDisconnect, ignoring their results. Each
        /// of these can wait up to _timeout, so an unresponsive server can hold Close for about
        /// nine seconds. It then clears both flags and closes and nulls the socket, event and
        /// mutex, so later commands return NotOpen.
        /// </summary>
        public ApiError Close()
        {
            if(_socket == null )
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // Disable streaming
            if (!_isExitServer && _isOpen) {
                // Streaming is stopped before the disconnect is sent. StatusStreaming(0) skips the
                // working-range query because the mode is 0.
                DataStreaming(0);
                StatusStreaming(0);

                // Send client disconnect
                ClientDisconnect();
            }

            // The flags are cleared even when the shutdown commands failed, so a second Close
            // finds only a null socket.
            _isOpen = false;
            _isExitServer = false;
        
            // Close socket
            if( _socket != null )
                _socket.Close();
            // The socket is closed before the event and mutex that PacketReceivedHandler uses.
            _socket = null;

            // Close event
            if( _waitPacket != null )
                _waitPacket.Close();
            _waitPacket = null;

            // Close mutex
            if( _packetMutex != null )
                _packetMutex.Close();
            _packetMutex = null;

            return ApiError.NoError;
        }

        /// <summary>
        /// Returns the stored message. It is null if nothing has failed yet, and later successes do
        /// not clear it.
        /// </summary>
        public ApiError GetLastError(out string error)
        {
            error = _lastError;
            return ApiError.NoError;
        }
        /// <summary>
        /// Queries the server's version. The outputs are zeroed first, so every failure path
        /// returns zeros. On success, major, minor, build and the device type (cast to Int32) come
        /// from the Version payload of the Ack.
        /// </summary>
        public ApiError Version(out Int32 major, out Int32 minor, out Int32 build, out Int32 device)
        {
            major = 0;
            minor = 0;
            build = 0;
            device = 0;
            if(_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.Version);

            // create header data
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            // From here on, every command follows the same exchange: reset the event, send, wait
            // up to _timeout, then inspect _lastPacket under the mutex.
            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            // A reply that is neither Ack nor Error, or that lacks the Version payload, gives
            // ApiError.Ack. Open treats any result other than NoError here as a failed handshake.
            if (_lastPacket.Version == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting version ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the version command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }

            // These fields are read before ReleaseMutex, so the handler cannot swap _lastPacket
            // between the checks and the reads.
            major = _lastPacket.Version.Major;
            minor = _lastPacket.Version.Minor;
            device = (Int32)_lastPacket.Version.DeviceType;
            build = _lastPacket.Version.Build;
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;

        }

        /// <summary>
        /// Asks the server to run a calibration with the given settings. It returns as soon as the
        /// Ack arrives and does not wait for the calibration itself. PointLocationEnum and
        /// EyeTypeEnum are cast to the payload's own enums of the same names, so they map by
        /// numeric value.
        /// </summary>
        public ApiError PerformCalibration(Int32 noPoints, PointLocationEnum pointLocation,
            bool randomizePoints, bool slowMode, bool audioFeedback, EyeTypeEnum eye, 
            bool calibrationImprovement, bool skipBadPoints, bool autoCalibration, Int32 backColor,
            Int32 pointColor, string imageName)
        {
            if(_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.PerformCalibration);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            p.PerformCalibration.AudioFeedback      = audioFeedback;
            p.PerformCalibration.PointLocation      = (PerformCalibration.PointLocationEnum) pointLocation;
            p.PerformCalibration.AutomaticCalibration = autoCalibration;
            // OR-ing with 0xff000000 forces the top byte to 0xFF whatever the caller passed. For
            // example, 0x00336699 becomes 0xFF336699, which is -13408615 as an Int32. The
            // unchecked cast is needed because 0xff000000 does not fit in Int32 as a constant.
            p.PerformCalibration.BackColor          = backColor | (unchecked((Int32)0xff000000));
            p.PerformCalibration.EyeType            = (PerformCalibration.EyeTypeEnum)eye;
            p.PerformCalibration.Improvement        = calibrationImprovement;
            p.PerformCalibration.NumberOfPoints     = noPoints;
            // The point colour gets the same top-byte forcing as the background colour.
            p.PerformCalibration.PointColor         = pointColor | (unchecked((Int32)0xff000000));
            p.PerformCalibration.RandomizePoints    = randomizePoints;
            p.PerformCalibration.SkipBadPoints      = skipBadPoints;
            p.PerformCalibration.SlowMode           = slowMode;
            // ImageName is passed as given and is not checked here.
            p.PerformCalibration.ImageName          = imageName;
            
            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            // The reply must carry a PerformCalibration payload. An Error-type reply gives
            // ApiError.Server.
            if (_lastPacket.PerformCalibration == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting perform calibration ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the perform calibration command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
        }

        /// <summary>
        /// Starts a calibration with a smaller set of settings than PerformCalibration. No colours,
        /// image, slow mode or audio flag are sent, but the automatic flag is. Like
        /// PerformCalibration, it returns on the Ack.
        /// </summary>
        public ApiError StartCalibration(Int32 noPoints, PointLocationEnum pointLocation,
            bool randomizePoints, EyeTypeEnum eye, bool calibrationImprovement, 
            bool skipBadPoints, bool autoCalibration)
        {
            if(_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }
           // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.StartCalibration);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            p.StartCalibration.Automatic = autoCalibration;
            // StartCalibration has its own PointLocationEnum and EyeTypeEnum, so these casts also
            // map by numeric value.
            p.StartCalibration.PointLocation = (StartCalibration.PointLocationEnum)pointLocation;
            p.StartCalibration.EyeType = (StartCalibration.EyeTypeEnum)eye;
            p.StartCalibration.Improvement = calibrationImprovement;
            p.StartCalibration.NumberOfPoints = noPoints;
            p.StartCalibration.RandomizePoints = randomizePoints;
            p.StartCalibration.SkipBadPoints = skipBadPoints;

            // The reply check looks for the StartCalibration payload. If an Ack for some other
            // command arrives first, it is reported as ApiError.Ack.
            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.StartCalibration == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting start calibration ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the start calibration command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
        }

        /// <summary>
        /// Sends StopCalibration and waits for an Ack carrying the same payload. A StopCalibration
        /// packet of type Command from the server is something else: PacketReceivedHandler routes
        /// it to the calibration-done callback, not to this wait.
        /// </summary>
        public ApiError StopCalibration()
        {
            if(_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.StopCalibration);
            p.Header.PacketType = Header.PacketTypeEnum.Command;
            
            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.StopCalibration == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting stop calibration ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the stop calibration command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
        }
        /// <summary>
        /// Sends the isMoving, isHot and acceptPoint flags in a CalibrationStatusClient payload.
        /// The reply must carry the same payload type.
        /// </summary>
        public ApiError CalibrationStatus(bool isMoving, bool isHot, bool acceptPoint)
        {
            if(_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.CalibrationStatusClient);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            p.CalibrationStatusClient.AcceptPoint               = acceptPoint;
            p.CalibrationStatusClient.IsHot                     = isHot;
            p.CalibrationStatusClient.IsMoving                  = isMoving;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.CalibrationStatusClient == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting calibration status client ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the calibration status command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
        }


        /// <summary>
        /// Asks the server to load the calibration stored under profileName. The result depends
        /// only on the reply: Ack gives NoError and Error gives ApiError.Server.
        /// </summary>
        public ApiError LoadCalibration(string profileName)
        {
            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.LoadCalibration);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            // The profile name is sent as given, without validation.
            p.LoadCalibration.ProfileName = profileName;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            // A missing LoadCalibration payload gives ApiError.Ack, even when the packet's type is
            // Ack.
            if (_lastPacket.LoadCalibration == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting load calibration ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the load calibration command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;

        }

        /// <summary>
        /// Counterpart of LoadCalibration. It sends profileName in a SaveCalibration payload and
        /// follows the same reply rules.
        /// </summary>
        public ApiError SaveCalibration(string profileName)
        {
            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.SaveCalibration);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            p.SaveCalibration.ProfileName = profileName;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.SaveCalibration == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting save calibration ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the save calibration command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;

        }


        /// <summary>
        /// Reads the width and height reported by the server in the CalibrationSize payload of the
        /// Ack.
        /// </summary>
        public ApiError CalibrationSize(out Int32 width, out Int32 height)
        {
            // Zeroed before the open check, so every early return, including NotOpen, leaves 0 ×
            // 0.
            width = 0;
            height = 0;

            if ( _socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.CalibrationSize);
            p.Header.PacketType = Header.PacketTypeEnum.Command;
            
            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.CalibrationSize == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting version ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the calibration size command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }

            // Copied out while the mutex is held, as in Version.
            width = _lastPacket.CalibrationSize.Width;
            height = _lastPacket.CalibrationSize.Height;
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
        }


        /// <summary>
        /// Asks the server to show its status window at posX, posY with the given size and opacity.
        /// None of the four values is range-checked here.
        /// </summary>
        public ApiError ShowStatusWindow(Int32 posX, Int32 posY, Int32 size, Int32 opacity)
        {
            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            // The command type on the wire is ShowEyeTrackingStatus, while the reply is recognised
            // by its ShowStatusWindow payload.
            p.CreatePayload(Header.CommandTypeEnum.ShowEyeTrackingStatus);
            p.Header.PacketType = Header.PacketTypeEnum.Command;
            
            p.ShowStatusWindow.PositionX    = posX;
            p.ShowStatusWindow.PositionY    = posY;
            p.ShowStatusWindow.Size         = size;
            p.ShowStatusWindow.Opacity      = opacity;


            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.ShowStatusWindow == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting show status ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the show status window";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;

        }

        /// <summary>
        /// Sends HideEyeTrackingStatus with no arguments and expects a HideStatusWindow payload in
        /// the Ack, mirroring ShowStatusWindow.
        /// </summary>
        public ApiError HideStatusWindow()
        {
            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.HideEyeTrackingStatus);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.HideStatusWindow == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting hide status ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the hide status window";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
         }
        /// <summary>
        /// Switches the server's data stream on or off. Close calls this with 0. Streamed packets
        /// then arrive through PacketReceivedHandler and ProcessStreamPackets, not through this
        /// method.
        /// </summary>
        public ApiError DataStreaming(Int32 mode)
        {
            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.DataStreaming);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            // The mode is sent as a byte. Unless overflow checking is enabled, only its low eight
            // bits survive, so 258 is sent as 2.
            p.DataStreaming.StreamingType = (byte)mode;
            
            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.DataStreaming == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting data stream ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the data streaming command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
        }

        /// <summary>
        /// Tells the server this client is leaving. Close sends it as its last shutdown command.
        /// The method itself leaves _socket and the flags untouched.
        /// </summary>
        public ApiError ClientDisconnect()
        {
            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.ClientDisconnect);
            p.Header.PacketType = Header.PacketTypeEnum.Command;
            
            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.ClientDisconnect == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting data stream ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the data streaming command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
        }
        /// <summary>
        /// The 32-bit address overloads sign-extend the address to Int64 and forward to the
        /// matching *CB64 setter. That setter also treats address 0 as clearing the callback.
        /// </summary>
        public ApiError SetRawDataCB(Int32 address, IntPtr userData)
        {
            return SetRawDataCB64(address, userData);

        }
        /// <summary>
        /// The fixation callback is invoked from ProcessStreamPackets for FixationEvent packets.
        /// </summary>
        public ApiError SetFixationCB(Int32 address, IntPtr userData)
        {
            return SetFixationCB64(address, userData);
        }

        /// <summary>
        /// The saccade callback is invoked for SaccadeEvent streaming packets.
        /// </summary>
        public ApiError SetSaccadeCB(Int32 address, IntPtr userData)
        {
            return SetSaccadeCB64(address, userData);
        }

        /// <summary>
        /// The blink callback is invoked for BlinkEvent streaming packets.
        /// </summary>
        public ApiError SetBlinkCB(Int32 address, IntPtr userData)
        {
            return SetBlinkCB64(address, userData);
        }

        /// <summary>
        /// The no-event callback is invoked for NoEvent streaming packets, which carry only a
        /// timestamp.
        /// </summary>
        public ApiError SetNoEventCB(Int32 address, IntPtr userData)
        {
            return SetNoEventCB64(address, userData);
        }
        /// <summary>
        /// The activation callback is invoked for BlickfangEvent streaming packets.
        /// </summary>
        public ApiError SetBlickfangActivationCB(Int32 address, IntPtr userData)
        {
            return SetBlickfangActivationCB64(address, userData);
        }

        /// <summary>
        /// The status callback is reached from both the streaming path and the Command path for
        /// CalibrationStatusServer.
        /// </summary>
        public ApiError SetCalibrationStatusCB(Int32 address, IntPtr userData)
        {
            return SetCalibrationStatusCB64(address, userData);
        }

        /// <summary>
        /// The done callback is invoked when the server sends StopCalibration as a Command packet.
        /// </summary>
        public ApiError SetCalibrationDoneCB(Int32 address, IntPtr userData)
        {
            return SetCalibrationDoneCB64(address, userData);

        }

        /// <summary>
        /// The error callback is invoked for any received packet that carries an Error payload.
        /// </summary>
        public ApiError SetErrorCB(Int32 address, IntPtr userData)
        {
            return SetErrorCB64(address, userData);

        }

        /// <summary>
        /// The general-data callback is invoked for GeneralDataEvent streaming packets.
        /// </summary>
        public ApiError SetGeneralDataCB(Int32 address, IntPtr userData)
        {
            return SetGeneralDataCB64(address, userData);
        }

        /// <summary>
        /// Registers a region given by id, x, y, width and height by copying the struct into an
        /// AddBlickfang payload. No check of id uniqueness or of width and height is made here.
        /// </summary>
        public ApiError AddBlickfang(Blickfang blick)
        {
            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.AddBlickfang);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            p.AddBlickfang.ID       = blick.id;
            p.AddBlickfang.X        = blick.x;
            p.AddBlickfang.Y        = blick.y;
            p.AddBlickfang.Width    = blick.width;
            p.AddBlickfang.Height   = blick.height;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.AddBlickfang == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting add blickfang ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the add blickfang command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
        }

        /// <summary>
        /// Sends ClearBlickfang with no arguments. The client keeps no list of added regions, so
        /// nothing changes locally.
        /// </summary>
        public ApiError ClearBlickfang()
        {
            if(_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.ClearBlickfang);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.ClearBlickfang == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting clear blickfang status ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the clear blickfang command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
        }

        /// <summary>
        /// Asks the server to quit. Only after an Ack is _isExitServer set, so a following Close
        /// skips the streaming-off and disconnect commands it would otherwise send.
        /// </summary>
        public ApiError ExitServer()
        {
            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.Exit);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            // The command goes out as Exit, but the reply is recognised by its QuitServer payload.
            if (_lastPacket.QuitServer == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting quit server ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the quit server command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            // Set after the mutex is released. A failed ExitServer leaves the flag false, and
            // Close then behaves as usual.
            _isExitServer = true;
 
            return ApiError.NoError;
        }

        /// <summary>
        /// Sends one target point, targetX and targetY, in a SetCorrectionPoint payload without any
        /// range check.
        /// </summary>
        public ApiError SetCorrectionPoint(Int32 targetX, Int32 targetY)
        {
            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.SetCorrectionPoint);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            p.SetCorrectionPoint.PositionX = targetX;
            p.SetCorrectionPoint.PositionY = targetY;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.SetCorrectionPoint == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting set correction point ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the set correction point packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
        }

        /// <summary>
        /// Sets the minimum and maximum blink duration on the server after checking them locally.
        /// </summary>
        public ApiError SetBlinkParameter(Int32 minDuration, Int32 maxDuration)
        {
            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }
            // Negative values and an inverted range are rejected before anything is sent. (100,
            // 50) and (-1, 10) give ApiError.Argument, while (50, 50) passes. The open check comes
            // first, so a closed API reports NotOpen even for bad values.
            if (minDuration < 0 || maxDuration < 0 || maxDuration < minDuration)
            {
                _lastError = "EtApi: parameter value out of range";
                return ApiError.Argument;
            }
            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.SetBlinkParameter);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            p.SetBlinkParameter.MinDuration = minDuration;
            p.SetBlinkParameter.MaxDuration = maxDuration;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.SetBlinkParameter == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting set blink parameter ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the set blink parameter packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
        }
        /// <summary>
        /// Reads back the blink duration limits from the GetBlinkParameter payload of the Ack.
        /// </summary>
        public ApiError GetBlinkParameter(out Int32 minDuration, out Int32 maxDuration)
        {
            // Both outputs are set before the open check, so any failure returns 0 and 0.
            minDuration = 0;
            maxDuration = 0;

            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.GetBlinkParameter);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.GetBlinkParameter == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting get blink ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the get blink command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }

            minDuration = _lastPacket.GetBlinkParameter.MinDuration;
            maxDuration = _lastPacket.GetBlinkParameter.MaxDuration;
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;

        }

        /// <summary>
        /// Sets the fixation minimum duration and maximum dispersion after a local sign check.
        /// </summary>
        public ApiError SetFixationParameter(Int32 minDuration, Int32 maxDispersion)
        {
            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }
            // Only negative values are rejected. The two values measure different things, so no
            // ordering between them is checked, and (0, 0) is accepted.
            if (minDuration < 0 || maxDispersion < 0)
            {
                _lastError = "EtApi: parameter value out of range";
                return ApiError.Argument;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.SetFixationParameter);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            p.SetFixationParameter.MinDuration = minDuration;
            p.SetFixationParameter.MaxDispersion = maxDispersion;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.SetFixationParameter == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting set fixation parameter ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the set fixation parameter packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
        }
        /// <summary>
        /// Reads back the fixation limits. Both outputs stay 0 on any failure because they are
        /// zeroed first.
        /// </summary>
        public ApiError GetFixationParameter(out Int32 minDuration, out Int32 maxDispersion)
        {
            minDuration = 0;
            maxDispersion = 0;

            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.GetFixationParameter);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.GetFixationParameter == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting get fixation ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the get fixation command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }

            minDuration = _lastPacket.GetFixationParameter.MinDuration;
            maxDispersion = _lastPacket.GetFixationParameter.MaxDispersion;
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
        }

        /// <summary>
        /// Sets the server parameter identified by ID to a double value. Neither is validated here,
        /// and an Error-type reply gives ApiError.Server.
        /// </summary>
        public ApiError SetGeneralParameter(Int32 ID, double value)
        {

            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.SetGeneralParameter);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            // create command payload
            p.SetGeneralParameter.ID        = ID;
            p.SetGeneralParameter.Value     = value;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.SetGeneralParameter == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting set general parameter ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the set general parameter packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
        }

        /// <summary>
        /// Sets ID to 0 and then queries parameter 0 through GetGeneralParameter2. The caller
        /// therefore always gets ID 0 back, together with that parameter's value.
        /// GetGeneralParameter2 takes the ID as an input.
        /// </summary>
        public ApiError GetGeneralParameter(out Int32 ID, out double value)
        {
            ID = 0;

            return GetGeneralParameter2(ID,out value );
        }

        /// <summary>
        /// The gesture callback is invoked for EyeGestureEvent streaming packets with only the
        /// Action value.
        /// </summary>
        public ApiError SetEyeGestureCB(Int32 address, IntPtr userData)
        {
            return SetEyeGestureCB64(address, userData);
        }
        /// <summary>
        /// Sends the alphabet name in a LoadAlphabet payload. As with the calibration profiles,
        /// only the reply decides the result.
        /// </summary>
        public ApiError LoadAlphabet(string alphabetname)
        {
            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.LoadAlphabet);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            p.LoadAlphabet.AlphabetName = alphabetname;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.LoadAlphabet == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting load alphabet ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the load alphabet command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
        }

        /// <summary>
        /// Packs the five values into a Blickfang struct and reuses AddBlickfang(Blickfang), so
        /// both overloads share one send path.
        /// </summary>
        public ApiError AddBlickfang(Int32 id, Int32 x, Int32 y, Int32 width, Int32 height)
        {
            Blickfang blick = new Blickfang();

            blick.id = id;
            blick.x = x;
            blick.y = y;
            blick.width = width;
            blick.height = height;

            return AddBlickfang(blick);

        }
        #endregion

        /// <summary>
        /// Turns the server's status stream on or off. It is called from both Open overloads with 1
        /// and from Close with 0. After an Ack, any non-zero mode also runs GetWorkingRange and
        /// caches the three values. If that query fails, its error is returned even though the
        /// server already acknowledged the streaming change.
        /// </summary>
        private ApiError StatusStreaming(Int32 mode)
        {
            if(_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.StatusStreaming);
            p.Header.PacketType = Header.PacketTypeEnum.Command;
            
            // The mode is cast to a byte, as in DataStreaming.
            p.StatusStreaming.StreamingType = (byte)mode;
            _waitPacket.Reset();
             // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.StatusStreaming == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting status data stream ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the status data streaming command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            // The mutex is released before the nested command, which resets the event and takes
            // the mutex itself.
            _packetMutex.ReleaseMutex();
            if (mode != 0)
            {
                double workingRangeX, workingRangeY, workingRangeZ;

                ApiError workingRange = GetWorkingRange(out workingRangeX, out workingRangeY, out workingRangeZ);

                if (workingRange != ApiError.NoError)
                {
                    return workingRange;

                }

                // The fields are updated only after all three values arrived, so a failed query
                // keeps the previous range.
                _workingRangeX = workingRangeX;
                _workingRangeY = workingRangeY;
                _workingRangeZ = workingRangeZ;

            }

            return ApiError.NoError;
        }

        /// <summary>
        /// Queries the working range along X, Y and Z. The outputs are 0.0 on any failure. This
        /// method is private and is reached only through StatusStreaming.
        /// </summary>
        private ApiError GetWorkingRange(out double workingRangeX, out double workingRangeY, out double workingRangeZ)
        {
            workingRangeX = 0.0;
            workingRangeY = 0.0;
            workingRangeZ = 0.0;


            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.GetWorkingRange);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.GetWorkingRange == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting get working range packet ACK";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the get working range command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }

            // Copied while the mutex is held. StatusStreaming then caches these values in the
            // _workingRange fields.
            workingRangeX = _lastPacket.GetWorkingRange.workingRangeX;
            workingRangeY = _lastPacket.GetWorkingRange.workingRangeY;
            workingRangeZ = _lastPacket.GetWorkingRange.workingRangeZ;
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
       }

        /// <summary>
        /// Desktop events reach this callback from PacketReceivedHandler as Command packets, not as
        /// streaming ones.
        /// </summary>
        public ApiError SetDesktopEventCB(Int32 address, IntPtr userData)
        {
            return SetDesktopEventCB64(address, userData);
        }

        /// <summary>
        /// Sends sixteen per-point integers, P1 to P16, in a CalibrationResult payload. The same
        /// command type arriving from the server as a Command packet goes to the result callback
        /// instead, so this wait only sees the Ack or Error reply.
        /// </summary>
        public ApiError CalibrationResult(int P1, int P2, int P3, int P4, int P5,
            int P6, int P7, int P8, int P9, int P10, int P11, int P12, int P13, int P14,
            int P15, int P16)
        {
            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.CalibrationResult);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            p.CalibrationResult.P1              = P1;
            p.CalibrationResult.P2              = P2;
            p.CalibrationResult.P3              = P3;
            p.CalibrationResult.P4              = P4;
            p.CalibrationResult.P5              = P5;
            p.CalibrationResult.P6              = P6;
            p.CalibrationResult.P7              = P7;
            p.CalibrationResult.P8              = P8;
            p.CalibrationResult.P9              = P9;
            p.CalibrationResult.P10             = P10;
            p.CalibrationResult.P11             = P11;
            p.CalibrationResult.P12             = P12;
            p.CalibrationResult.P13             = P13;
            p.CalibrationResult.P14             = P14;
            p.CalibrationResult.P15             = P15;
            p.CalibrationResult.P16             = P16;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.CalibrationResult == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting calibration result ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the calibration result command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
        }

        /// <summary>
        /// The result callback is invoked when the server sends CalibrationResult as a Command
        /// packet.
        /// </summary>
        public ApiError SetCalibrationResultCB(Int32 address, IntPtr userData)
        {
            return SetCalibrationResultCB64(address, userData);
        }
        /// <summary>
        /// Reads the value of parameter ID, which is sent in the payload. The value is 0.0 on any
        /// failure and is read under the mutex on success.
        /// </summary>
        public ApiError GetGeneralParameter2(Int32 ID, out double value)
        {
            value = 0.0;
            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.GetGeneralParameter);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            // create command payload
            p.GetGeneralParameter.ID  = ID;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.GetGeneralParameter == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting get general packet ACK";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the get general parameter command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }

            value = _lastPacket.GetGeneralParameter.Value;
            _packetMutex.ReleaseMutex();


            return ApiError.NoError;
        }

        /// <summary>
        /// Sends MonitorOff with no arguments and returns as soon as the reply is checked.
        /// </summary>
        public ApiError MonitorOff()
        {
            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.MonitorOff);
            p.Header.PacketType = Header.PacketTypeEnum.Command;
            

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.MonitorOff == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting monitor off ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the monitor off command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
        }
        /// <summary>
        /// Sends the message string as a TriggerMessage command and recognises the reply by its
        /// SendTrigger payload. The string is not checked here.
        /// </summary>
        public ApiError SendTrigger(string message)
        {
            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.TriggerMessage);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            p.SendTrigger.Message = message;
            
          
            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.SendTrigger == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting send trigger ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the send trigger command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();


            return ApiError.NoError;
        }

        /// <summary>
        /// The one method both starts and stops recording: start is sent as the RecordData Start
        /// flag.
        /// </summary>
        public ApiError RecordData(bool start)
        {
            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.RecordData);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            p.RecordData.Start = start;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.RecordData == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting record data ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the record data command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
        }
       /// <summary>
       /// Sends per-point arrays for the left eye (P1l to P16l) and the right eye (P1r to P16r).
       /// Neither null nor length is checked here. An Ack carrying a CalibrationResultEx payload
       /// gives NoError.
       /// </summary>
       public ApiError CalibrationResultEx(int []P1l, int[]P2l, int[]P3l, int[]P4l, int[]P5l,
            int []P6l, int[]P7l, int[]P8l, int[]P9l, int[]P10l,
            int []P11l, int[]P12l, int[]P13l, int[]P14l, int[]P15l,
            int []P16l, int []P1r, int[]P2r, int[]P3r, int[]P4r,
            int []P5r, int[]P6r, int[]P7r, int[]P8r, int[]P9r,
            int []P10r, int[]P11r, int[]P12r, int[]P13r, int[]P14r,
            int []P15r, int []P16r)
        {
            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }

            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.CalibrationResultEx);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            // The left arrays are assigned first, then the right ones. The array references are
            // stored in the payload as passed.
            p.CalibrationResultEx.P1Left    = P1l;
            p.CalibrationResultEx.P2Left    = P2l;
            p.CalibrationResultEx.P3Left    = P3l;
            p.CalibrationResultEx.P4Left    = P4l;
            p.CalibrationResultEx.P5Left    = P5l;
            p.CalibrationResultEx.P6Left    = P6l;
            p.CalibrationResultEx.P7Left    = P7l;
            p.CalibrationResultEx.P8Left    = P8l;
            p.CalibrationResultEx.P9Left    = P9l;
            p.CalibrationResultEx.P10Left   = P10l;
            p.CalibrationResultEx.P11Left   = P11l;
            p.CalibrationResultEx.P12Left   = P12l;
            p.CalibrationResultEx.P13Left   = P13l;
            p.CalibrationResultEx.P14Left   = P14l;
            p.CalibrationResultEx.P15Left   = P15l;
            p.CalibrationResultEx.P16Left   = P16l;

            
            p.CalibrationResultEx.P1Right   = P1r ;
            p.CalibrationResultEx.P2Right   = P2r ;
            p.CalibrationResultEx.P3Right   = P3r ;
            p.CalibrationResultEx.P4Right   = P4r ;
            p.CalibrationResultEx.P5Right   = P5r ;
            p.CalibrationResultEx.P6Right   = P6r ;
            p.CalibrationResultEx.P7Right   = P7r ;
            p.CalibrationResultEx.P8Right   = P8r ;
            p.CalibrationResultEx.P9Right   = P9r ;
            p.CalibrationResultEx.P10Right  = P10r;
            p.CalibrationResultEx.P11Right  = P11r;
            p.CalibrationResultEx.P12Right  = P12r;
            p.CalibrationResultEx.P13Right  = P13r;
            p.CalibrationResultEx.P14Right  = P14r;
            p.CalibrationResultEx.P15Right  = P15r;
            p.CalibrationResultEx.P16Right  = P16r;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.CalibrationResultEx == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting calibration ex result ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the calibration ex result command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;

        }

        /// <summary>
        /// Sends a message id to the server. A SystemMessage packet from the server of type Command
        /// goes to the system-message callback, or is dropped, so this wait only sees Ack or Error
        /// replies.
        /// </summary>
        public ApiError SystemMessage(int id)
        {
            if (_socket == null)
            {
                _lastError = "EtApi: api is not open";
                return ApiError.NotOpen;
            }
            // create packet
            EtPacket p = new EtPacket();
            p.CreatePayload(Header.CommandTypeEnum.SystemMessage);
            p.Header.PacketType = Header.PacketTypeEnum.Command;

            p.SystemMessage.MessageID = id;

            _waitPacket.Reset();
            // Check if we were able to send packet
            if (!_socket.SendPacket(p))
            {
                _lastError = "EtApi: failed to send packet";
                return ApiError.Send;
            }

            // Wait for response or timeout
            if (_waitPacket.WaitOne(_timeout, false) == false)
            {
                _lastError = "EtApi: timeout while waiting for et server";
                return ApiError.Timeout;
            }

            // Verify response
            _packetMutex.WaitOne();

            if (_lastPacket.SystemMessage == null ||
                (_lastPacket.Header.PacketType != Header.PacketTypeEnum.Ack &&
                 _lastPacket.Header.PacketType != Header.PacketTypeEnum.Error))
            {
                _lastError = "EtApi: wrong packet received, expecting system message status ACK packet";
                _packetMutex.ReleaseMutex();
                return ApiError.Ack;
            }

            if (_lastPacket.Header.PacketType == Header.PacketTypeEnum.Error)
            {
                _lastError = "EtApi: et server could not process the status message command";
                _packetMutex.ReleaseMutex();
                return ApiError.Server;
            }
            _packetMutex.ReleaseMutex();

            return ApiError.NoError;
        }

        /// <summary>
        /// The Ex result callback receives both eyes' per-point arrays from CalibrationResultEx
        /// Command packets.
        /// </summary>
        public ApiError SetCalibrationResultExCB(Int32 address, IntPtr userData)
        {
            return SetCalibrationResultExCB64(address, userData);
        }

        /// <summary>
        /// The system-message callback receives only the MessageID of SystemMessage Command
        /// packets.
        /// </summary>
        public ApiError SetSystemMessageCB(Int32 address, IntPtr userData)
        {
            return SetSystemMessageCB64(address, userData);
        }


        /// <summary>
        /// The eye-status callback is invoked for EyeStatusEvent streaming packets built from the
        /// EyePosition payload.
        /// </summary>
        public ApiError SetEyeStatusCB(Int32 address, IntPtr userData)
        {
            return SetEyeStatusCB64(address, userData);
        }
    }

}
