using UnityEngine; 

namespace MeshSplitting.SplitterMath
{
	public struct PlaneMath
	{
		private Vector3 _normal;
		private float _distance;

		public PlaneMath(Vector3 point, Vector3 normal)
		{
			_normal = normal.normalized;
			_distance = -Vector3.Dot(_normal, point);
		}

		/// <summary>
		/// Signed distance of the point from the plane: positive on the side the normal points to
		/// </summary>
		public float PointSide(Vector3 point)
		{
			return Vector3.Dot(_normal, point) + _distance;
		}
	}
}
