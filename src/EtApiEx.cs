/*
 * Holds the reply timeouts and the user-data pointers of EtApi, together with the 64-bit callback
 * setters that the 32-bit Set*CB methods forward to. Each setter first stores its user-data
 * pointer. It then either clears the delegate for address 0 or wraps the native function pointer
 * with Marshal.GetDelegateForFunctionPointer. The packet handlers later invoke that delegate with
 * the stored pointer.
 */
using System;
using System.Net.Sockets;
using System.Security.Permissions;
using System.Runtime.InteropServices;

namespace Alea.Api
{
    public partial class EtApi : IEtApi
    {
        /// <summary>
        /// Passed in milliseconds to every command's WaitOne. Raising it lengthens how long a
        /// single call, and Close's three shutdown commands, can block.
        /// </summary>
        int _timeout = 3000;            // 3 seconds
        /// <summary>
        /// Used only for the application-key reply in Open, so a missing server is detected after
        /// one second.
        /// </summary>
        int _openTimeout = 1000;        // 1 second
        /// <summary>
        /// Opaque pointers handed back unchanged as the last argument of the matching callback.
        /// Each starts as IntPtr.Zero and is replaced by every call to its setter, even one that
        /// fails.
        /// </summary>
        IntPtr _userRawData = IntPtr.Zero;
        IntPtr _userFixationData = IntPtr.Zero;
        IntPtr _userSaccadeData = IntPtr.Zero;
        IntPtr _userBlinkData = IntPtr.Zero;
        IntPtr _userNoEventData = IntPtr.Zero;
        IntPtr _userCalStatusData = IntPtr.Zero;
        IntPtr _userErrorData = IntPtr.Zero;
        IntPtr _userCalDoneData = IntPtr.Zero;
        IntPtr _userBlickData = IntPtr.Zero;
        IntPtr _userGeneralData = IntPtr.Zero;
        IntPtr _userEyeGestureData = IntPtr.Zero;
        IntPtr _userDesktopEventData = IntPtr.Zero;
        IntPtr _userResultCalData = IntPtr.Zero;
        IntPtr _userResultCalExData = IntPtr.Zero;
        IntPtr _userSystemMessageData = IntPtr.Zero;
        IntPtr _userEyeStatusData = IntPtr.Zero;

        /// <summary>
        /// Creates nothing. The socket, event and mutex come from Open, so every command returns
        /// NotOpen until Open has run.
        /// </summary>
        public EtApi()
        {
        }

        #region IEtApiEx Members

        /// <summary>
        /// Stores userData before anything else, so a call that fails conversion still replaces the
        /// pointer while the previous delegate stays. The delegate field is written without
        /// _packetMutex while the receive path reads it.
        /// </summary>
        public ApiError SetRawDataCB64 (Int64 address,IntPtr userData)
        {
            _userRawData = userData;

            // Address 0 turns the callback off. ProcessStreamPackets tests the delegate for null
            // and then skips raw samples.
            if (address == 0)
                _rawDataDelegate = null;
            else
            {
                try
                {
                    // The function pointer must match the signature of RawDataDelegate. The
                    // marshaller does not check this, so a mismatch is not detected here.
                    _rawDataDelegate = 
                        (RawDataDelegate)Marshal.GetDelegateForFunctionPointer((IntPtr)address, typeof(RawDataDelegate));
                }
                catch (System.ArgumentException e )
                {
                    // The exception text is kept in _lastError and ApiError.Argument is returned.
                    _lastError = "EtApi: " + e.Message;
                    return ApiError.Argument;

                }
            }
            return ApiError.NoError;
        }
        
        /// <summary>
        /// Follows the same store-then-convert steps as SetRawDataCB64, for _fixationDelegate and
        /// _userFixationData.
        /// </summary>
        public ApiError SetFixationCB64(Int64 address, IntPtr userData)
        {
            _userFixationData = userData;

            if (address == 0)
                _fixationDelegate = null;
            else
            {
                try
                {
                    _fixationDelegate =
                        (FixationDelegate)Marshal.GetDelegateForFunctionPointer((IntPtr)address, typeof(FixationDelegate));
                }
                catch (System.ArgumentException e )
                {
                    _lastError = "EtApi: " + e.Message;
                    return ApiError.Argument;

                }
            }
            return ApiError.NoError;
        }

      
        /// <summary>
        /// Address 0 clears _saccadeDelegate; any other value is wrapped as a SaccadeDelegate.
        /// </summary>
        public ApiError SetSaccadeCB64(Int64 address, IntPtr userData)
        {
            _userSaccadeData = userData;

            if (address == 0)
                _saccadeDelegate = null;
            else
            {
                try
                {
                    _saccadeDelegate =
                        (SaccadeDelegate)Marshal.GetDelegateForFunctionPointer((IntPtr)address, typeof(SaccadeDelegate));
                }
                catch (System.ArgumentException e )
                {
                    _lastError = "EtApi: " + e.Message;
                    return ApiError.Argument;

                }
            }
            return ApiError.NoError;
        }

        /// <summary>
        /// A failed conversion here leaves the earlier blink delegate in place but keeps the new
        /// user data.
        /// </summary>
        public ApiError SetBlinkCB64(Int64 address, IntPtr userData)
        {
            _userBlinkData = userData;

            if (address == 0)
                _blinkDelegate = null;
            else
            {
                try
                {
                    _blinkDelegate =
                        (BlinkDelegate)Marshal.GetDelegateForFunctionPointer((IntPtr)address, typeof(BlinkDelegate));
                }
                catch (System.ArgumentException e )
                {
                    _lastError = "EtApi: " + e.Message;
                    return ApiError.Argument;
                }
            }
            return ApiError.NoError;
        }

        /// <summary>
        /// The no-event callback set here runs for every NoEvent sample, so it is invoked as often
        /// as those packets arrive.
        /// </summary>
        public ApiError SetNoEventCB64(Int64 address, IntPtr userData)
        {
            _userNoEventData = userData;

            if (address == 0)
                _noEventDelegate = null;
            else
            {
                try
                {
                    _noEventDelegate =
                        (NoEventDelegate)Marshal.GetDelegateForFunctionPointer((IntPtr)address, typeof(NoEventDelegate));
                }
                catch (System.ArgumentException e )
                {
                    _lastError = "EtApi: " + e.Message;
                    return ApiError.Argument;
                }
            }
            return ApiError.NoError;

        }

        /// <summary>
        /// The delegate is stored in _blickfangActivated and its pointer in _userBlickData.
        /// </summary>
        public ApiError SetBlickfangActivationCB64(Int64 address, IntPtr userData)
        {
            _userBlickData = userData;

            if (address == 0)
                _blickfangActivated = null;
            else
            {
                try
                {
                    _blickfangActivated =
                        (BlickfangDelegate)Marshal.GetDelegateForFunctionPointer((IntPtr)address, typeof(BlickfangDelegate));
                }
                catch (System.ArgumentException e )
                {
                    _lastError = "EtApi: " + e.Message;
                    return ApiError.Argument;
                }
            }
            return ApiError.NoError;

        }

        /// <summary>
        /// The status delegate set here is invoked from two places, so both packet paths switch
        /// with this one call.
        /// </summary>
        public ApiError SetCalibrationStatusCB64(Int64 address, IntPtr userData)
        {
            _userCalStatusData = userData;

            if (address == 0)
                _calibrationDelegate = null;
            else
            {
                try
                {
                    _calibrationDelegate =
                        (CalibrationStatusDelegate)Marshal.GetDelegateForFunctionPointer((IntPtr)address, typeof(CalibrationStatusDelegate));
                }
                catch (System.ArgumentException e )
                {
                    _lastError = "EtApi: " + e.Message;
                    return ApiError.Argument;
                }
            }
            return ApiError.NoError;
        }

        /// <summary>
        /// The done delegate receives the stop status by ref and the improvement flag by value.
        /// </summary>
        public ApiError SetCalibrationDoneCB64(Int64 address, IntPtr userData)
        {
            _userCalDoneData = userData;

            if (address == 0)
                _calibrationDone = null;
            else
            {
                try
                {
                    _calibrationDone =
                        (CalibrationDoneDelegate)Marshal.GetDelegateForFunctionPointer((IntPtr)address, typeof(CalibrationDoneDelegate));
                }
                catch (System.ArgumentException e )
                {
                    _lastError = "EtApi: " + e.Message;
                    return ApiError.Argument;
                }
            }
            return ApiError.NoError;

        }

        /// <summary>
        /// The error delegate receives the ErrorType of every packet that carries an Error payload.
        /// </summary>
        public ApiError SetErrorCB64(Int64 address, IntPtr userData)
        {
            _userErrorData = userData;

            if (address == 0)
                _errorDelegate = null;
            else
            {
                try
                {
                    _errorDelegate =
                        (ErrorDelegate)Marshal.GetDelegateForFunctionPointer((IntPtr)address, typeof(ErrorDelegate));
                }
                catch (System.ArgumentException e )
                {
                    _lastError = "EtApi: " + e.Message;
                    return ApiError.Argument;

                }
            }
            return ApiError.NoError;

        }

        /// <summary>
        /// The general-data delegate receives the id and the string by ref.
        /// </summary>
        public ApiError SetGeneralDataCB64(Int64 address, IntPtr userData)
        {
            _userGeneralData = userData;

            if (address == 0)
                _generalDataDelegate = null;
            else
            {
                try
                {
                    _generalDataDelegate =
                        (GeneralDataDelegate)Marshal.GetDelegateForFunctionPointer((IntPtr)address, typeof(GeneralDataDelegate));
                }
                catch (System.ArgumentException e )
                {
                    _lastError = "EtApi: " + e.Message;
                    return ApiError.Argument;
                }
            }
            return ApiError.NoError;
        }

        /// <summary>
        /// Sets the delegate for the left and right per-point results, kept apart from the
        /// sixteen-value result callback.
        /// </summary>
        public ApiError SetCalibrationResultExCB64(Int64 address, IntPtr userData)
        {
            _userResultCalExData = userData;

            if (address == 0)
                _resultCalibrationExDelegate = null;
            else
            {
                try
                {
                    _resultCalibrationExDelegate =
                        (ResultCalibrationExDelegate)Marshal.GetDelegateForFunctionPointer((IntPtr)address, typeof(ResultCalibrationExDelegate));
                }
                catch (System.ArgumentException e)
                {
                    _lastError = "EtApi: " + e.Message;
                    return ApiError.Argument;

                }
            }
            return ApiError.NoError;
        }

        /// <summary>
        /// Sets the delegate for the sixteen-value CalibrationResult notices.
        /// </summary>
        public ApiError SetCalibrationResultCB64(Int64 address, IntPtr userData)
        {
            _userResultCalData = userData;

            if (address == 0)
                _resultCalibrationDelegate = null;
            else
            {
                try
                {
                    _resultCalibrationDelegate =
                        (ResultCalibrationDelegate)Marshal.GetDelegateForFunctionPointer((IntPtr)address, typeof(ResultCalibrationDelegate));
                }
                catch (System.ArgumentException e)
                {
                    _lastError = "EtApi: " + e.Message;
                    return ApiError.Argument;

                }
            }
            return ApiError.NoError;

        }

        /// <summary>
        /// Address 0 clears _systemMessageDelegate, and server SystemMessage notices are then
        /// dropped.
        /// </summary>
        public ApiError SetSystemMessageCB64(Int64 address, IntPtr userData)
        {
            _userSystemMessageData = userData;

            if (address == 0)
                _systemMessageDelegate = null;
            else
            {
                try
                {
                    _systemMessageDelegate =
                        (SystemMessageDelegate)Marshal.GetDelegateForFunctionPointer((IntPtr)address, typeof(SystemMessageDelegate));
                }
                catch (System.ArgumentException e)
                {
                    _lastError = "EtApi: " + e.Message;
                    return ApiError.Argument;

                }
            }
            return ApiError.NoError;

        }

        /// <summary>
        /// The field name here is _eyestatusDelegate, in lower case, as PacketReceivedHandler's
        /// streaming path reads it.
        /// </summary>
        public ApiError SetEyeStatusCB64(Int64 address, IntPtr userData)
        {
            _userEyeStatusData = userData;

            if (address == 0)
                _eyestatusDelegate = null;
            else
            {
                try
                {
                    _eyestatusDelegate =
                        (EyeStatusDelegate)Marshal.GetDelegateForFunctionPointer((IntPtr)address, typeof(EyeStatusDelegate));
                }
                catch (System.ArgumentException e)
                {
                    _lastError = "EtApi: " + e.Message;
                    return ApiError.Argument;

                }
            }
            return ApiError.NoError;

        }

        /// <summary>
        /// The gesture delegate receives an EyeGesture struct that holds only Action.
        /// </summary>
        public ApiError SetEyeGestureCB64(Int64 address, IntPtr userData)
        {
            _userEyeGestureData = userData;

            if (address == 0)
                _eyeGestureDelegate = null;
            else
            {
                try
                {
                    _eyeGestureDelegate =
                        (EyeGestureDelegate)Marshal.GetDelegateForFunctionPointer((IntPtr)address, typeof(EyeGestureDelegate));
                }
                catch (System.ArgumentException e)
                {
                    _lastError = "EtApi: " + e.Message;
                    return ApiError.Argument;

                }
            }
            return ApiError.NoError;
        }

        /// <summary>
        /// Desktop notices arrive as Command packets, and without this delegate they are dropped
        /// rather than stored as a reply.
        /// </summary>
        public ApiError SetDesktopEventCB64(Int64 address, IntPtr userData)
        {
            _userDesktopEventData = userData;

            if (address == 0)
                _desktopEventDelegate = null;
            else
            {
                try
                {
                    _desktopEventDelegate =
                        (DesktopEventDelegate)Marshal.GetDelegateForFunctionPointer((IntPtr)address, typeof(DesktopEventDelegate));
                }
                catch (System.ArgumentException e)
                {
                    _lastError = "EtApi: " + e.Message;
                    return ApiError.Argument;

                }
            }
            return ApiError.NoError;

        }

        #endregion



    }

}
