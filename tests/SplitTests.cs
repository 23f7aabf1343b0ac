/*
 * Exercises mesh splitting. It cuts scene objects by moving a blade into them, and it also calls
 * SplitterHelper's comparison and plane-side functions directly. Level 1 of GamePlay supplies the
 * Blade and a Box, and a cut replaces an object with "Upper" and "Lower" copies of it.
 */
using System.Linq;
using MeshSplitting.Splitables;
using MeshSplitting.SplitterMath;
using MeshSplitting.Splitters;
using UnityEngine;
using Xunit;

public class SplitTests : Play {
	[Fact]
	public void TheBladeCutsTheBoxIntoTwoHalvesAlongItsPlane() {
		Level(1);
		Run("enter Blade Box");
		Assert.False(Active("Box"));
		// The box spans -0.5 to 0.5 in y. Each half must reach the cut at y = 0 within the
		// threshold.
		float[] upper = WorldHeights("Box Upper"), lower = WorldHeights("Box Lower");
		Assert.True(upper.Min() > -SplitterHelper.Threshold && upper.Min() < SplitterHelper.Threshold);
		Assert.True(lower.Max() < SplitterHelper.Threshold && lower.Max() > -SplitterHelper.Threshold);
		Assert.Equal((0.5f, -0.5f), (upper.Max(), lower.Min()));
		Assert.True(Active("Blade"));
	}

	/// <summary>
	/// Reads vertices through the triangle list, so only used vertices count, once per use, in
	/// world space.
	/// </summary>
	static float[] WorldHeights(string name) {
		MeshFilter filter = Get<MeshFilter>(name);
		return filter.mesh.triangles.Select(v => filter.transform.TransformPoint(filter.mesh.vertices[v]).y).ToArray();
	}

	[Fact]
	public void ASingleCutSplitterRemovesItselfAfterItsCutOrATenthOfASecond() {
		Level(1);
		GameObject knife = new GameObject("Knife");
		knife.AddComponent<Collider>();
		knife.AddComponent<SplitterSingleCut>();
		Run("enter Knife Box");
		Assert.False(Active("Knife"));
		GameObject idle = new GameObject("Idle");
		idle.AddComponent<Collider>();
		idle.AddComponent<SplitterSingleCut>();
		// A splitter that cuts nothing is still present at 0.08 s and removed by 0.12 s.
		Run("wait 0.08");
		Assert.True(Active("Idle"));
		Run("wait 0.04");
		Assert.False(Active("Idle"));
	}

	[Fact]
	public void ACornerOnThePlaneGoesToBothHalvesInTheTrianglesWinding() {
		Level(1);
		GameObject piece = new GameObject("Piece");
		// The corner at (1,0,0) lies on the blade's y = 0 plane. The edge from up to down is cut
		// at the origin.
		piece.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { Vector3.up, new Vector3(0, -1, 0), Vector3.right }, triangles = new[] { 0, 1, 2 } };
		piece.AddComponent<Splitable>().Split(GameObject.Find("Blade").transform);
		Mesh upper = Get<MeshFilter>("Piece Upper").mesh, lower = Get<MeshFilter>("Piece Lower").mesh;
		// Both halves keep the triangle's order of corners, with the cut point at the origin
		// replacing the vertex on the other side.
		Assert.Equal(new[] { Vector3.up, Vector3.zero, Vector3.right }, upper.triangles.Select(v => upper.vertices[v]));
		Assert.Equal(new[] { Vector3.zero, new Vector3(0, -1, 0), Vector3.right }, lower.triangles.Select(v => lower.vertices[v]));
	}

	[Fact]
	public void ComparisonsCountOnlyDifferencesStrictlyInsideTheThreshold() {
		Assert.True(SplitterHelper.CompareVector3(new Vector3(1, 2, 3), new Vector3(1.000005f, 2, 3)));
		// A difference of 0.000005 counts as equal, 0.00002 does not, and a difference exactly at
		// Threshold also does not.
		Assert.False(SplitterHelper.CompareVector3(new Vector3(0, 0, 0), new Vector3(0, 0, 0.00002f)));
		Assert.True(SplitterHelper.CompareVector2(new Vector2(0, 0), new Vector2(-0.000005f, 0.000005f)));
		Assert.False(SplitterHelper.CompareVector2(new Vector2(0, 0), new Vector2(0, SplitterHelper.Threshold)));
	}

	[Fact]
	public void ThePlaneSideFallsBackToTheNextVertexOffThePlane() {
		PlaneMath plane = new PlaneMath(Vector3.zero, Vector3.up);
		// The result is the signed distance of the first vertex off the plane. In the last case, 0
		// and 0.000001 both count as on the plane, so (0,-1,0) decides.
		Assert.Equal(-2f, SplitterHelper.GetPlaneSide(plane, new[] { new Vector3(0, -2, 0), Vector3.up, Vector3.up }));
		Assert.Equal(3f, SplitterHelper.GetPlaneSide(plane, new[] { Vector3.zero, new Vector3(5, 3, 0), Vector3.up }));
		Assert.Equal(-1f, SplitterHelper.GetPlaneSide(plane, new[] { Vector3.zero, new Vector3(0, 0.000001f, 0), new Vector3(0, -1, 0) }));
	}
}
