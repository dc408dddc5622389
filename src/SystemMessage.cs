using System;

namespace Alea.Api
{
	/// <summary>
	/// delegate that will be called when a message from the server is received
	/// </summary>
	/// <param name="ID">identifier of the received message</param>
    /// <param name="userData"></param>
    public delegate void SystemMessageDelegate(ref Int32 ID, IntPtr userData);
}
