/*
 * Tolerance helpers for mesh splitting: two vectors match when every component differs by strictly
 * less than Threshold, and a triangle's plane side comes from its first vertex that is not within
 * Threshold of the plane.
 */
using UnityEngine; 

namespace MeshSplitting.SplitterMath
{
	public static class SplitterHelper
	{
		/// <summary>
		/// This shared, mutable tolerance is used by every comparison here, so changing it affects
		/// all callers.
		/// </summary>
		public static float Threshold = 0.00001f;


		/// <summary>
		/// Returns true if two vector2 are equal within the threshold
		/// </summary>
		public static bool CompareVector2(Vector2 vecA, Vector2 vecB)
			{ return CompareVector2(ref vecA, ref vecB); }

		/// <summary>
		/// Example: with Threshold 0.00001, x values 1.0 and 1.000005 differ by 0.000005 and pass;
		/// y is checked only after x passes.
		/// </summary>
		public static bool CompareVector2(ref Vector2 vecA, ref Vector2 vecB)
		{
			float diff = vecA.x - vecB.x;
			if (diff < Threshold && diff > -Threshold)
			{
				diff = vecA.y - vecB.y;
				if (diff < Threshold && diff > -Threshold)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true if two vector3 are equal within the threshold
		/// </summary>
		public static bool CompareVector3(Vector3 vecA, Vector3 vecB)
			{ return CompareVector3(ref vecA, ref vecB); }

		public static bool CompareVector3(ref Vector3 vecA, ref Vector3 vecB)
		{
			float diff = vecA.x - vecB.x;
			if (diff < Threshold && diff > -Threshold)
			{
				diff = vecA.y - vecB.y;
				if (diff < Threshold && diff > -Threshold)
				{
					diff = vecA.z - vecB.z;
					if (diff < Threshold && diff > -Threshold)
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Needs at least three vertices; if the first two lie on the plane within Threshold, the
		/// third vertex's side is returned even if it is also near zero.
		/// </summary>
		public static float GetPlaneSide(PlaneMath plane, Vector3[] vertices)
		{
			float side = plane.PointSide(vertices[0]);
			if (side < Threshold && side > -Threshold)
			{
				side = plane.PointSide(vertices[1]);
				if (side < Threshold && side > -Threshold)
					side = plane.PointSide(vertices[2]);
			}
			return side;
		}
	}
}
