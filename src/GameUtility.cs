using System;
using UnityEngine;

[Serializable]
public class GameUtility : MonoBehaviour
{
	public static float ComputeOrientedAngleSlow1(Vector3 vecN1, Vector3 vecN2)
	{
		// Each vector's XY heading comes from Atan2 (z is ignored), and DeltaAngle gives the
		// shortest signed difference in degrees, within -180 to 180.
		float angle = Mathf.DeltaAngle(Mathf.Rad2Deg * Mathf.Atan2(vecN1.y, vecN1.x), Mathf.Rad2Deg * Mathf.Atan2(vecN2.y, vecN2.x));
		return Mathf.Abs(angle) > 0.001f ? angle : 0f;
	}

	public static float ComputeOrientedAngleSlow2(Vector3 v1, Vector3 v2)
	{
		float angle = Vector3.Angle(v1, v2);
		// Vector3.Angle is unsigned (0 to 180), so the sign comes from the z of Cross(v2, v1).
		return Mathf.Abs(angle) > 0.001f ? (Vector3.Cross(v2, v1).z >= 0f ? angle : -angle) : 0f;
	}

	public static float ComputeOrientedAngleFast(Vector3 v1, Vector3 v2)
	{
		// Dot equals the cosine only for unit-length inputs.
		float angle = Mathf.Rad2Deg * Mathf.Acos(Vector3.Dot(v1, v2));
		return Mathf.Abs(angle) > 0.001f ? (Vector3.Cross(v2, v1).z >= 0f ? angle : -angle) : 0f;
	}
}
