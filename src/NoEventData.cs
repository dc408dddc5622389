/*
 * A record holding only a timestamp, passed by reference to NoEventDelegate, which is registered
 * through SetNoEventCB or SetNoEventCB64 together with an opaque userData pointer.
 */
using System;

namespace Alea.Api
{
	/// <summary>
	/// NoEventData Structure
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public struct NoEventData {
		public int timeStamp;
	}

	/// <summary>
	/// delegate for the noevent callback which is called when no fixation,blink or saccade is present
	/// </summary>
	/// <param name="data">NoEventData structure with timestamp</param>
    /// <param name="userData"></param>
    public delegate void NoEventDelegate(ref NoEventData data, IntPtr userData);
}
