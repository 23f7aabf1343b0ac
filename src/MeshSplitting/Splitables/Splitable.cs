using System.Collections.Generic;
using UnityEngine; 
using MeshSplitting.SplitterMath; 

namespace MeshSplitting.Splitables
{
	[AddComponentMenu("Mesh Splitting/Splitable")]
	public class Splitable : MonoBehaviour, ISplitable
	{
		/// <summary>
		/// Cuts along the plane through the splitter's position with its up as normal. A triangle
		/// with corners on both sides is cut where its edges cross the plane; any other goes whole
		/// to the side its world-space vertices lie on. Both halves take this object's place.
		/// </summary>
		public void Split(Transform splitTransform)
		{
			PlaneMath plane = new PlaneMath(splitTransform.position, splitTransform.up);
			Mesh mesh = GetComponent<MeshFilter>().mesh;
			List<Vector3> vertices = new List<Vector3>(mesh.vertices);
			List<int> upper = new List<int>(), lower = new List<int>();
			for (int i = 0; i + 2 < mesh.triangles.Length; i += 3)
			{
				int[] triangle = { mesh.triangles[i], mesh.triangles[i + 1], mesh.triangles[i + 2] };
				Vector3[] corners = new Vector3[3];
				float[] sides = new float[3];
				for (int j = 0; j < 3; j++)
				{
					corners[j] = transform.TransformPoint(mesh.vertices[triangle[j]]);
					sides[j] = plane.PointSide(corners[j]);
				}
				if (System.Array.Exists(sides, s => s > SplitterHelper.Threshold) && System.Array.Exists(sides, s => s < -SplitterHelper.Threshold))
					CutTriangle(triangle, sides, vertices, upper, lower);
				else
					(SplitterHelper.GetPlaneSide(plane, corners) > 0f ? upper : lower).AddRange(triangle);
			}
			CreateHalf("Upper", vertices, upper);
			CreateHalf("Lower", vertices, lower);
			Destroy(gameObject);
		}

		/// <summary>
		/// Walks the triangle's edges in its winding: each corner goes to its side (both, if on the
		/// plane), each edge that crosses the plane adds its crossing point to both. Each side's
		/// part is then fanned into triangles.
		/// </summary>
		private void CutTriangle(int[] triangle, float[] sides, List<Vector3> vertices, List<int> upper, List<int> lower)
		{
			List<int> upperPart = new List<int>(), lowerPart = new List<int>();
			for (int j = 0; j < 3; j++)
			{
				int k = (j + 1) % 3;
				if (sides[j] > -SplitterHelper.Threshold) upperPart.Add(triangle[j]);
				if (sides[j] < SplitterHelper.Threshold) lowerPart.Add(triangle[j]);
				if ((sides[j] > SplitterHelper.Threshold && sides[k] < -SplitterHelper.Threshold) || (sides[j] < -SplitterHelper.Threshold && sides[k] > SplitterHelper.Threshold))
				{
					float ratio = sides[j] / (sides[j] - sides[k]);
					vertices.Add(vertices[triangle[j]] + (vertices[triangle[k]] - vertices[triangle[j]]) * ratio);
					upperPart.Add(vertices.Count - 1);
					lowerPart.Add(vertices.Count - 1);
				}
			}
			for (int m = 1; m + 1 < upperPart.Count; m++)
				upper.AddRange(new[] { upperPart[0], upperPart[m], upperPart[m + 1] });
			for (int m = 1; m + 1 < lowerPart.Count; m++)
				lower.AddRange(new[] { lowerPart[0], lowerPart[m], lowerPart[m + 1] });
		}

		/// <summary>
		/// A new object in this one's place, with a mesh of the given triangles and only the
		/// vertices they use.
		/// </summary>
		private void CreateHalf(string side, List<Vector3> vertices, List<int> triangles)
		{
			GameObject half = new GameObject(gameObject.name + " " + side);
			half.transform.parent = transform.parent;
			half.transform.position = transform.position;
			half.transform.rotation = transform.rotation;
			List<Vector3> used = new List<Vector3>();
			Dictionary<int, int> newIndex = new Dictionary<int, int>();
			int[] halfTriangles = new int[triangles.Count];
			for (int i = 0; i < triangles.Count; i++)
			{
				if (!newIndex.TryGetValue(triangles[i], out halfTriangles[i]))
				{
					halfTriangles[i] = newIndex[triangles[i]] = used.Count;
					used.Add(vertices[triangles[i]]);
				}
			}
			Mesh mesh = new Mesh();
			mesh.vertices = used.ToArray();
			mesh.triangles = halfTriangles;
			half.AddComponent<MeshFilter>().mesh = mesh;
		}
	}
}
