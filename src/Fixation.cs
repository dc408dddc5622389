/*
 * Fixation event data (position, timestamp, duration, dispersion on each axis and a confidence
 * value), passed by reference to FixationDelegate; IEtApi.SetFixationParameter and
 * GetFixationParameter set and read the minimum duration and maximum dispersion used for
 * detection.
 */
using System;

namespace Alea.Api
{
	/// <summary>
	/// Fixation Structure
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public struct Fixation {
		public double positionX;
		public double positionY;
		public int timeStamp;
		public int duration;
		public double dispersionX;
		public double dispersionY;
		public double Confidence;
	}

	/// <summary>
	/// delegate for the fixation event, will be called when new fixation data are in
	/// </summary>
	/// <param name="data">a fixation structure</param>
    /// <param name="userData"></param>
	public delegate void FixationDelegate(ref Fixation data, IntPtr userData);
}
