/*
 * A desktop event record with a timestamp, a string parameter and an integer type, passed by
 * reference to DesktopEventDelegate along with the registered userData pointer.
 */
using System;

namespace Alea.Api
{
	/// <summary>
	/// DesktopData Structure
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public struct DesktopData {
		public int timeStamp;
		public string parameter;
		public int type;
	}

	/// <summary>
	/// delegate that will be called when the desktop event will fire
	/// </summary>
	/// <param name="data">filled desktop event structure</param>
    /// <param name="userData"></param>
    public delegate void DesktopEventDelegate(ref DesktopData data, IntPtr userData);
}
