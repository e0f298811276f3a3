using System;
using UnityEngine;

[Serializable]
public class GameUtility : MonoBehaviour
{
	public static float ComputeOrientedAngleSlow1(Vector3 vecN1, Vector3 vecN2)
	{
		float num = Mathf.DeltaAngle(57.29578f * Mathf.Atan2(vecN1.y, vecN1.x), 57.29578f * Mathf.Atan2(vecN2.y, vecN2.x));
		return (!(Mathf.Abs(num) > 0.001f)) ? 0f : num;
	}

	public static float ComputeOrientedAngleSlow2(Vector3 v1, Vector3 v2)
	{
		float num2 = Vector3.Angle(v1, v2);
		// Sign comes from the z of Cross(v2, v1) only, so just the xy plane sets the direction.
		return (!(Mathf.Abs(num2) > 0.001f)) ? 0f : ((!(Vector3.Cross(v2, v1).z >= 0f)) ? (-num2) : num2);
	}

	public static float ComputeOrientedAngleFast(Vector3 v1, Vector3 v2)
	{
		// Dot above 1 from rounding makes Acos NaN, and the NaN then fails the threshold test, so
		// 0 is returned.
		float num = 57.29578f * Mathf.Acos(Vector3.Dot(v1, v2));
		return (!(Mathf.Abs(num) > 0.001f)) ? 0f : ((!(Vector3.Cross(v2, v1).z >= 0f)) ? (-num) : num);
	}
}
