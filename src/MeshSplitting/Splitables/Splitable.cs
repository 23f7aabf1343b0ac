using System.Collections.Generic;
using UnityEngine; 
using MeshSplitting.SplitterMath; 

namespace MeshSplitting.Splitables
{
	[AddComponentMenu("Mesh Splitting/Splitable")]
	public class Splitable : MonoBehaviour, ISplitable
	{
		/// <summary>
		/// Cuts along the plane through the splitter's position with its up as normal. Each triangle
		/// goes to the side its world-space vertices lie on; both halves take this object's place.
		/// </summary>
		public void Split(Transform splitTransform)
		{
			PlaneMath plane = new PlaneMath(splitTransform.position, splitTransform.up);
			Mesh mesh = GetComponent<MeshFilter>().mesh;
			List<int> upper = new List<int>(), lower = new List<int>();
			for (int i = 0; i + 2 < mesh.triangles.Length; i += 3)
			{
				int[] triangle = { mesh.triangles[i], mesh.triangles[i + 1], mesh.triangles[i + 2] };
				Vector3[] corners = new Vector3[3];
				for (int j = 0; j < 3; j++)
					corners[j] = transform.TransformPoint(mesh.vertices[triangle[j]]);
				(SplitterHelper.GetPlaneSide(plane, corners) > 0f ? upper : lower).AddRange(triangle);
			}
			CreateHalf("Upper", mesh.vertices, upper);
			CreateHalf("Lower", mesh.vertices, lower);
			Destroy(gameObject);
		}

		private void CreateHalf(string side, Vector3[] vertices, List<int> triangles)
		{
			GameObject half = new GameObject(gameObject.name + " " + side);
			half.transform.parent = transform.parent;
			half.transform.position = transform.position;
			half.transform.rotation = transform.rotation;
			Mesh mesh = new Mesh();
			mesh.vertices = vertices;
			mesh.triangles = triangles.ToArray();
			half.AddComponent<MeshFilter>().mesh = mesh;
		}
	}
}
