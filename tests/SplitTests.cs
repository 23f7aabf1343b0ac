using System.Linq;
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
		Mesh upper = Get<MeshFilter>("Box Upper").mesh, lower = Get<MeshFilter>("Box Lower").mesh;
		Assert.Equal(36, upper.triangles.Length + lower.triangles.Length);
		Assert.True(upper.triangles.Where((v, i) => i % 3 == 0).All(v => upper.vertices[v].y > 0));
		Assert.True(lower.triangles.Where((v, i) => i % 3 == 0).All(v => lower.vertices[v].y < 0));
		Assert.True(Active("Blade"));
	}

	[Fact]
	public void ASingleCutSplitterRemovesItselfAfterItsCutOrATenthOfASecond() {
		Level(1);
		GameObject.Find("Blade").AddComponent<SplitterSingleCut>();
		Run("enter Blade Box");
		Assert.False(Active("Blade"));
		GameObject idle = new GameObject("Idle");
		idle.AddComponent<Collider>();
		idle.AddComponent<SplitterSingleCut>();
		Run("wait 0.08");
		Assert.True(Active("Idle"));
		Run("wait 0.04");
		Assert.False(Active("Idle"));
	}

	[Fact]
	public void ComparisonsCountOnlyDifferencesStrictlyInsideTheThreshold() {
		Assert.True(SplitterHelper.CompareVector3(new Vector3(1, 2, 3), new Vector3(1.000005f, 2, 3)));
		Assert.False(SplitterHelper.CompareVector3(new Vector3(0, 0, 0), new Vector3(0, 0, 0.00002f)));
		Assert.True(SplitterHelper.CompareVector2(new Vector2(0, 0), new Vector2(-0.000005f, 0.000005f)));
		Assert.False(SplitterHelper.CompareVector2(new Vector2(0, 0), new Vector2(0, SplitterHelper.Threshold)));
	}

	[Fact]
	public void ThePlaneSideFallsBackToTheNextVertexOffThePlane() {
		PlaneMath plane = new PlaneMath(Vector3.zero, Vector3.up);
		Assert.Equal(-2f, SplitterHelper.GetPlaneSide(plane, new[] { new Vector3(0, -2, 0), Vector3.up, Vector3.up }));
		Assert.Equal(3f, SplitterHelper.GetPlaneSide(plane, new[] { Vector3.zero, new Vector3(5, 3, 0), Vector3.up }));
		Assert.Equal(-1f, SplitterHelper.GetPlaneSide(plane, new[] { Vector3.zero, new Vector3(0, 0.000001f, 0), new Vector3(0, -1, 0) }));
	}
}
