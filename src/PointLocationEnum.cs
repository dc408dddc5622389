namespace Alea.Api
{
	/// <summary>
	/// Position of calibration points
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public enum PointLocationEnum {  Full = 0, Center = 1, Bottom = 2 , Horizontal = 3, Vertical = 4};
}
