using System;

namespace Alea.Api
{
	/// <summary>
	/// delegate that will be called when an error occurs
	/// </summary>
	/// <param name="errorCode">the error code</param>
    /// <param name="userData"></param>
    public delegate void ErrorDelegate(ref int errorCode, IntPtr userData);
}
