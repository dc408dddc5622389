/*
 * A rectangle with an id, registered through IEtApi.AddBlickfang and passed by reference to
 * BlickfangDelegate along with the caller's userData pointer.
 */
using System;

namespace Alea.Api
{
	/// <summary>
	/// Blickfang Structure
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public struct Blickfang {
		public int id;
		public int x;
		public int y;
		public int width;
		public int height;
	}

	/// <summary>
	/// delegate for blickfang event
	/// </summary>
	/// <param name="data">a filled blickfang structure</param>
    /// <param name="userData"></param>
	public delegate void BlickfangDelegate(ref Blickfang data, IntPtr userData);
}
