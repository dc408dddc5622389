/*
 * An eye gesture event holding a single Action string, passed by reference to EyeGestureDelegate;
 * IEtApi.SetEyeGestureCB registers that callback and LoadAlphabet names the gesture alphabet.
 */
using System;

namespace Alea.Api
{
	/// <summary>
	/// EyeGesture Structure
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public struct EyeGesture {
		public string Action;
	}

	/// <summary>
	/// delegate that will be called when the eyegesture event will fire
	/// </summary>
	/// <param name="data">filled eye gesture structure</param>
    /// <param name="userData"></param>
    public delegate void EyeGestureDelegate(ref EyeGesture data, IntPtr userData);
}
