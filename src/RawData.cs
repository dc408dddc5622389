/*
 * One raw sample: a timestamp, a RawEye block for each eye, a RawHead block and a combined gaze
 * point, passed by reference to RawDataDelegate. RawEye and RawHead are nested value types made
 * only of doubles, so a whole sample is one flat struct with no references inside. Most groups of
 * measurements carry their own confidence field next to the values they describe.
 */
using System;

namespace Alea.Api
{
	/// <summary>
	/// IG3 Raw data structure
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public struct RawData {
		public int timeStamp;
		public RawEye leftEye;
		public RawEye rightEye;
		public RawHead head;
		/// <summary>
		/// This gaze point is kept separate from the per-eye gazePositionX and gazePositionY in
		/// RawEye.
		/// </summary>
		public double intelliGazeX;
		public double intelliGazeY;
	}

	/// <summary>
	/// delegate for ig3 raw data callback function
	/// </summary>
	/// <param name="data">ig3 raw data structure</param>
    /// <param name="userData"></param>
    public delegate void RawDataDelegate(ref RawData data, IntPtr userData);

	/// <summary>
	/// Contains raw data for each eye
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public struct RawEye {
		public double eyeballPosX;
		public double eyeballPosY;
		public double eyeballPosZ;
		public double eyeballConfidence;
		public double gazeVectorX;
		public double gazeVectorY;
		public double gazeVectorZ;
		public double gazeVectorConfidence;
		public double pupilDiameter;
		public double gazePositionX;
		public double gazePositionY;
		public double gazePositionConfidence;
	}

	/// <summary>
	/// Contains raw data for the head position
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public struct RawHead {
		public double headPosX;
		public double headPosY;
		public double headPosZ;
		public double headYaw;
		public double headPitch;
		public double headRoll;
		public double headPoseConfidence;
		public double headTranslationSpeedX;
		public double headTranslationSpeedY;
		public double headTranslationSpeedZ;
		public double headRotationSpeedX;
		public double headRotationSpeedY;
		public double headRotationSpeedZ;
		public double headSpeedConfidence;
	}
}
