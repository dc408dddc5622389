/*
 * The current calibration point's number and screen position, with fixation and accept-warning
 * flags, passed by reference to CalibrationStatusDelegate.
 */
namespace Alea.Api
{
    /// <summary>
    /// ServerCalibrationStatus structure
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public struct ServerCalibrationStatus
    {
        public int currentPoint;
        public int posX;
        public int posY;
        public bool fixation;
        public bool acceptWarning;
    }
}
