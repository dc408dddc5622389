/*
 * Saccade event data with only a timestamp and a duration, passed by reference to SaccadeDelegate
 * with the userData pointer given when the callback was registered.
 */
using System;

namespace Alea.Api
{
	/// <summary>
	/// Saccade Structure
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public struct Saccade {
		public int timeStamp;
		public int duration;
	}

	/// <summary>
	/// delegate for the saccade eventhandler
	/// </summary>
	/// <param name="data">filled saccade structure</param>
    /// <param name="userData"></param>
	public delegate void SaccadeDelegate(ref Saccade data, IntPtr userData);
}
