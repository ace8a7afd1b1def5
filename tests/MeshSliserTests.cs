/*
 * Tests Caltavel_MeshSliser and its two helper actions on a picture whose mesh spans (−1, −1) to
 * (1, 1) at z 5. Template must run before Slice, because Slice finds the "Template" object by name
 * and gives each piece that object's FsmTemplate. Slice returns the children of the picture's
 * first child, where the slicer puts the pieces. The tests lean on the slicer's F and P. F maps a
 * point on the unit square's edge to a perimeter coordinate, and P maps it back. Both tests and
 * slicer express cut points in that coordinate.
 */
using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class MeshSliserTests : SceneTest
{
	/// <summary>
	/// The mesh has only two vertices, which fix its bounds. The scale argument lets a test check
	/// world-space results.
	/// </summary>
	static GameObject Picture(float scale = 1f)
	{
		var picture = new GameObject("Picture");
		picture.transform.position = new Vector3(0, 0, 5);
		picture.transform.localScale = new Vector3(scale, scale, 1);
		picture.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { new Vector3(-1, -1, 0), new Vector3(1, 1, 0) } };
		Renderer(picture, new Material(Shader.Find("Sprite")) { mainTexture = new Texture() });
		return picture;
	}

	/// <summary>
	/// The template declares the "Siluette" variable that the slicer fills for each piece, and the
	/// state "Wait" that pieces start in.
	/// </summary>
	static FsmTemplate Template()
	{
		var template = ScriptableObject.CreateInstance<FsmTemplate>();
		template.fsm.Variables.Add("Siluette", new FsmGameObject());
		template.fsm.AddState("Wait");
		new GameObject("Template").AddComponent<PlayMakerFSM>().SetFsmTemplate(template);
		return template;
	}

	static Transform[] Slice(GameObject picture, int version, params Vector2[] points)
	{
		// completedVersion selects a preset of cut points: 0 uses the given points, and −1 cuts at
		// random, repeatable through SceneTest's fixed seed.
		Run(picture, new Caltavel_MeshSliser
		{
			GOWithFSMTemplate = new FsmGameObject { Value = GameObject.Find("Template") }, AlphaMap = new FsmTexture(),
			points = points.Select(p => new FsmVector2 { Value = p }).ToArray(), completedVersion = version, center = new FsmVector2 { Value = new Vector2(0.5f, 0.5f) },
			NameStartForGO = "Piece", varName = "Siluette", siluetteShName = "Silhouette", NewPosKoef = 1f, NewPosKoefSiluet = 1f, OffSiluet = false, SetAlphaMapTexture = false
		});
		var parent = picture.transform.GetChild(0);
		return Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToArray();
	}

	[Fact]
	public void SlicerCutsTheMeshIntoPiecesWithSilhouettesAndTheirOwnFsm()
	{
		var template = Template();
		var picture = Picture();
		var pieces = Slice(picture, 1);

		Assert.Equal("PieceParent", picture.transform.GetChild(0).name);
		var silhouettes = picture.transform.GetChild(1);
		Assert.Equal("PieceSiluette_Parent", silhouettes.name);
		Assert.Equal(4, pieces.Length);
		Assert.Equal(4, silhouettes.childCount);
		for (int i = 0; i < 4; i++)
		{
			var piece = pieces[i].gameObject;
			var silhouette = silhouettes.GetChild(i).gameObject;
			Assert.Equal("Piece" + (i + 1), piece.name);
			Assert.Equal("Piece" + (i + 1) + "_siluette", silhouette.name);
			var mesh = piece.GetComponent<MeshFilter>().mesh;
			Assert.Same(mesh, silhouette.GetComponent<MeshFilter>().mesh);
			Assert.Equal(mesh.vertices.Length, mesh.uv.Length);
			Assert.Equal(mesh.vertices.Select(v => (Vector2)v), piece.GetComponent<PolygonCollider2D>().points);
			Assert.Same(picture.GetComponent<Renderer>().material.mainTexture, piece.GetComponent<Renderer>().material.mainTexture);
			Assert.Same(Shader.Find("Silhouette"), silhouette.GetComponent<Renderer>().material.shader);
			Assert.Same(silhouette, piece.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmGameObject("Siluette").Value);
			Assert.Same(template, piece.GetComponent<PlayMakerFSM>().FsmTemplate);
		}
		// Each piece's FSM holds its own silhouette, while the template's variable stays null, so
		// values are set per piece.
		Assert.Null(template.fsm.Variables.GetFsmGameObject("Siluette").Value);
		// The whole picture's renderer is turned off once the pieces replace it.
		Assert.False(picture.GetComponent<Renderer>().enabled);
		Engine.Frame(0.1f);
		Assert.Equal("Wait", pieces[0].GetComponent<PlayMakerFSM>().Fsm.ActiveStateName);
	}

	[Fact]
	public void EdgePositionsRoundTripAroundTheSquare()
	{
		var slicer = new Caltavel_MeshSliser();
		var edge = new[] { new Vector2(0, 0.5f), new Vector2(0.25f, 1), new Vector2(1, 0.5f), new Vector2(0.5f, 0), Vector2.one, Vector2.right };
		// F walks clockwise from (0, 0): the left edge gives y, the top 1 + x, the right 2 + (1 −
		// y) and the bottom 3 + (1 − x). For example, (0.5, 0) gives 3.5, and the corners (1, 1)
		// and (1, 0) give 2 and 3.
		Assert.Equal(new[] { 0.5f, 1.25f, 2.5f, 3.5f, 2f, 3f }, edge.Select(slicer.F));
		Assert.All(edge, point => Assert.True(slicer.P(slicer.F(point)) == point));
		// P wraps its input to 0..4, so 4.5 acts as 0.5 and −0.5 acts as 3.5.
		Assert.True(slicer.P(4.5f) == new Vector2(0, 0.5f));
		Assert.True(slicer.P(-0.5f) == new Vector2(0.5f, 0));
		// A point off the edge, such as the centre, gives 0.
		Assert.Equal(0f, slicer.F(new Vector2(0.5f, 0.5f)));
	}

	[Fact]
	public void PresetsAndRandomCutsStartEachPieceOnTheEdge()
	{
		Template();
		// uv[1] is each piece's start on the edge. Preset 4 starts at perimeter positions of about
		// 0.33, 1.33, 2.67 and 3.67.
		var starts = Slice(Picture(), 4).Select(p => p.GetComponent<MeshFilter>().mesh.uv[1]).ToArray();
		var preset = new[] { new Vector2(0, 1 / 3f), new Vector2(0.33f, 1), new Vector2(1, 0.33f), new Vector2(1 / 3f, 0) };
		Assert.True(preset.Zip(starts).All(pair => pair.First == pair.Second));

		var slicer = new Caltavel_MeshSliser();
		var cuts = Slice(Picture(), -1).Select(p => slicer.F(p.GetComponent<MeshFilter>().mesh.uv[1])).ToArray();
		Assert.Equal(4, cuts.Length);
		// Random cuts, read back through F, are spaced between 0.649 and 1.2 apart.
		for (int i = 1; i < 4; i++) Assert.InRange(cuts[i] - cuts[i - 1], 0.649f, 1.2f);
	}

	[Fact]
	public void EachSlicingCaseAddsTheCornersItCrosses()
	{
		Template();
		int[] Corners(params Vector2[] points) => Slice(Picture(), 0, points).Select(p => p.GetComponent<MeshFilter>().mesh.vertices.Length).ToArray();

		// Both points are on the left edge, at 0.6 and 0.2, and each piece has 3 vertices.
		Assert.Equal(new[] { 3, 3 }, Corners(new Vector2(0, 0.6f), new Vector2(0, 0.2f)));
		// At 0.5 and 1.5, the first piece passes corner 1 and has 4 vertices. The second wraps
		// past corners 2, 3 and 4 and has 6, which is three plus the corners crossed.
		Assert.Equal(new[] { 4, 6 }, Corners(new Vector2(0, 0.5f), new Vector2(0.5f, 1)));
		Assert.Equal(new[] { 5, 5 }, Corners(new Vector2(1, 0.5f), new Vector2(0, 0.5f)));
		var pieces = Slice(Picture(), 0, new Vector2(0, 0.5f), new Vector2(0.5f, 0));
		Assert.Equal(new[] { 6, 4 }, pieces.Select(p => p.GetComponent<MeshFilter>().mesh.vertices.Length));
		// At 0.5 and 3.5 the small piece covers only the lower-left corner, yet its mesh bounds
		// are still centred on zero, so each piece's vertices are re-centred.
		Assert.All(pieces, p => Near(Vector3.zero, p.GetComponent<MeshFilter>().mesh.bounds.center));
	}

	[Fact]
	public void ShaderPropGivesTheCutLineEnds()
	{
		var picture = Picture(2f);
		var material = picture.GetComponent<Renderer>().material;
		// _Angle 225 is reported as alpha 45, and the cut runs from (0, 0) to (1, 1). Scale 2 puts
		// the world ends at (∓2, ∓2, 5).
		material.SetFloat("_Angle", 225f);
		var action = new Caltavel_MeshSliser_GetShaderProp { point1 = new FsmVector2(), point2 = new FsmVector2(), p1 = new FsmVector3(), p2 = new FsmVector3(), alpha = new FsmFloat() };
		Run(picture, action);
		Assert.Equal(45f, action.alpha.Value);
		Assert.True(action.point1.Value == Vector2.zero && action.point2.Value == Vector2.one);
		Near(new Vector3(-2, -2, 5), action.p1.Value);
		Near(new Vector3(2, 2, 5), action.p2.Value);

		material.SetFloat("_Angle", 0f);
		material.SetVector("_PosScale", new Vector4(0, 0.5f, 1, 1));
		Run(picture, action);
		// With angle 0 and this _PosScale, the cut is horizontal at v 0.75.
		Assert.True(action.point1.Value == new Vector2(0, 0.75f) && action.point2.Value == new Vector2(1, 0.75f));

		material.SetFloat("_Angle", -60f);
		material.SetVector("_PosScale", new Vector4(0, 0, 1, 1));
		Run(picture, action);
		// At −60 the ends are 0.5 ∓ 0.5·tan 30° ≈ 0.2113 and 0.7887, a line through the centre at
		// 60° from horizontal.
		Near(new Vector2(0.21132487f, 1), action.point1.Value);
		Near(new Vector2(0.78867513f, 0), action.point2.Value);
	}

	[Fact]
	public void SwipeIsGoodWhenItsEndsMeetTheCut()
	{
		var camera = new GameObject("Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>().aspect = 1f;
		var piece = Picture();
		string Swipe(Vector2 expected1, Vector2 expected2, float inX, float inY, float outX, float outY) => Run(piece, new Caltavel_MeshSliser_VerifyInOutPoints
		{
			point1 = new FsmVector2 { Value = expected1 }, point2 = new FsmVector2 { Value = expected2 }, storeIn = new FsmVector2(), storeOut = new FsmVector2(), storeCenter = new FsmVector2(),
			inX = inX, inY = inY, outX = outX, outY = outY, maxNormalizzedDistance = 0.1f, goodResult = new FsmEvent("Good"), badResult = new FsmEvent("Bad")
		}, "Good", "Bad").ActiveStateName;

		Assert.Equal("Good", Swipe(Vector2.zero, Vector2.one, 0.4f, 0.4f, 0.6f, 0.6f));
		// A swipe along the cut counts in either direction.
		Assert.Equal("Good", Swipe(Vector2.zero, Vector2.one, 0.58f, 0.58f, 0.42f, 0.42f));
		// A horizontal swipe across the diagonal cut is Bad.
		Assert.Equal("Bad", Swipe(Vector2.zero, Vector2.one, 0.4f, 0.5f, 0.6f, 0.5f));
		Assert.Equal("Good", Swipe(new Vector2(0, 0.5f), new Vector2(1, 0.5f), 0.45f, 0.5f, 0.55f, 0.5f));
		Assert.Equal("Good", Swipe(new Vector2(0.5f, 1), new Vector2(0.5f, 0), 0.5f, 0.45f, 0.5f, 0.55f));
		// Both ends lie exactly on the 60° line through the centre. Mirroring their x on the next
		// line takes them off it and gives Bad.
		Assert.Equal("Good", Swipe(new Vector2(0.21132487f, 1), new Vector2(0.78867513f, 0), 0.51f, 0.48268f, 0.49f, 0.51732f));
		Assert.Equal("Bad", Swipe(new Vector2(0.21132487f, 1), new Vector2(0.78867513f, 0), 0.49f, 0.48268f, 0.51f, 0.51732f));
	}
}
