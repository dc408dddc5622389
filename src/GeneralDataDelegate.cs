using System;

namespace Alea.Api
{
	/// <summary>
	/// delegate that will be called when general data are received
	/// </summary>
	/// <param name="ID">identifier of parameter</param>
	/// <param name="data">the changed data</param>
    /// <param name="userData"></param>
    public delegate void GeneralDataDelegate(ref int ID, ref string data, IntPtr userData);
}
