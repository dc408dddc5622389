/*
 * X, Y and Z coordinates for the left eye and for the right eye, passed by reference to
 * EyeStatusDelegate with the userData pointer given to SetEyeStatusCB or SetEyeStatusCB64.
 */
using System;

namespace Alea.Api
{
    /// <summary>
    /// EyeStatus structure
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public struct EyeStatus
    {
        public double leftEyeX;
        public double leftEyeY;
        public double leftEyeZ;
        public double rightEyeX;
        public double rightEyeY;
        public double rightEyeZ;
    }

    /// <summary>
    /// delegate for EyeStatus
    /// </summary>
    /// <param name="status">a filled eyestatus structure</param>
    /// <param name="userData"></param>
    public delegate void EyeStatusDelegate(ref EyeStatus status, IntPtr userData);
}
