using System;

namespace Alea.Api
{
	/// <summary>
	/// delegate for ServerCalibrationResult
	/// </summary>
	/// <param name="result">a filled ServerCalibrationResult structure</param>
    /// <param name="userData"></param>
	public delegate void ResultCalibrationDelegate(ref ServerCalibrationResult result, IntPtr userData);
}
