using System;

namespace Alea.Api
{
    /// <summary>
    /// delegate for ServerCalibrationResultEx
    /// </summary>
    /// <param name="result">a filled ServerCalibrationResultEx structure</param>
    /// <param name="userData"></param>
    public delegate void ResultCalibrationExDelegate(ref ServerCalibrationResultEx result, IntPtr userData);
}
