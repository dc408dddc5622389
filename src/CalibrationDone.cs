using System;

namespace Alea.Api
{
	/// <summary>
	/// delegate that will be called when the calibration has been finished
	/// </summary>
	/// <param name="data">status of calibration, if 5 point calibration again is suggested</param>
    /// <param name="userData"></param>
    public delegate void CalibrationDoneDelegate(ref int data, bool improvmentSuggestion, IntPtr userData);
}
