/*
 * One int for each of up to sixteen calibration points, P1 to P16, matching the sixteen arguments
 * of IEtApi.CalibrationResult; this is the structure passed to ResultCalibrationDelegate.
 */
namespace Alea.Api
{
	/// <summary>
	/// ServerCalibrationResult structure
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public struct ServerCalibrationResult {
		public int P1;
		public int P2;
		public int P3;
		public int P4;
		public int P5;
		public int P6;
		public int P7;
		public int P8;
		public int P9;
		public int P10;
		public int P11;
		public int P12;
		public int P13;
		public int P14;
		public int P15;
		public int P16;
	}
}
