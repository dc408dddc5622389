namespace Alea.Api
{
	/// <summary>
    /// eyes which are used for tracking
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
    public enum EyeTypeEnum { Binocular = 0, CalibrateLeft = 1, CalibrateRight = 2, CalibrateLeftOnly = 3, CalibrateRightOnly = 4 };
}
