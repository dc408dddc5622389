/*
 * An attribute that holds one string, fixed when it is constructed and read back through Value.
 */
using System;

namespace Alea.Api
{
	/// <summary>
	/// modified stringenum from msdn
	/// used to get string values from enums
	/// </summary>
	public class StringValueAttribute : System.Attribute 
	{ 
		private string _value; 

		public StringValueAttribute(string value) 
		{ 
			this._value = value; 
		} 

		public string Value
		{ 
			get { return _value; } 
		} 
	}
}
