/*
 * Blink event data (timestamp, duration and position), passed by reference to BlinkDelegate
 * together with the userData pointer supplied when the callback was registered.
 */
using System;

namespace Alea.Api
{
	/// <summary>
	/// Blink Structure
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public struct Blink {
		public int timeStamp;
		public int duration;
		public double positionX;
		public double positionY;
	}

	/// <summary>
	/// delegate that will be called when the blink event will fire
	/// </summary>
	/// <param name="data">filled blink structure</param>
    /// <param name="userData"></param>
    public delegate void BlinkDelegate(ref Blink data, IntPtr userData);
}
