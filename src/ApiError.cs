/*
 * Result codes for IEtApi calls: zero means success and every other code is negative.
 */
using System;

namespace Alea.Api
{
	/// <summary>
	/// all error codes
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public enum ApiError
	{
		NoError			=  0,
		Ack				= -1,
		Argument		= -2, 
		NotOpen			= -3, 
		Timeout			= -4, 
		IPAddress		= -5, 
		Send			= -6, 
		Server			= -7, 
		Version			= -8
	}
}
