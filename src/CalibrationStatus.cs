using System;

namespace Alea.Api
{
    /// <summary>
    /// delegate for CalibrationStatus
    /// </summary>
    /// <param name="data">a filled calibrationstatus structure</param>
    /// <param name="userData"></param>
    public delegate void CalibrationStatusDelegate(ref ServerCalibrationStatus data, IntPtr userData);
}
