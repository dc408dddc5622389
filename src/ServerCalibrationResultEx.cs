/*
 * Extended calibration result with one int array per point and eye, P1l to P16l for the left eye
 * and P1r to P16r for the right, mirroring IEtApi.CalibrationResultEx and passed to
 * ResultCalibrationExDelegate.
 */
namespace Alea.Api
{
    /// <summary>
    /// ServerCalibrationResultEx structure
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public struct ServerCalibrationResultEx
    {
        /// <summary>
        /// The arrays are references, so a default instance holds null in every field, and copying
        /// the struct shares the arrays rather than their contents; their lengths are not fixed
        /// here.
        /// </summary>
        public int[] P1l;
        public int[] P2l;
        public int[] P3l;
        public int[] P4l;
        public int[] P5l;
        public int[] P6l;
        public int[] P7l;
        public int[] P8l;
        public int[] P9l;
        public int[] P10l;
        public int[] P11l;
        public int[] P12l;
        public int[] P13l;
        public int[] P14l;
        public int[] P15l;
        public int[] P16l;
        public int[] P1r;
        public int[] P2r;
        public int[] P3r;
        public int[] P4r;
        public int[] P5r;
        public int[] P6r;
        public int[] P7r;
        public int[] P8r;
        public int[] P9r;
        public int[] P10r;
        public int[] P11r;
        public int[] P12r;
        public int[] P13r;
        public int[] P14r;
        public int[] P15r;
        public int[] P16r;
    }
}
