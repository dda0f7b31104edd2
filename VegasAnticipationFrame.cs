/*
 * Builds and fades a rectangular highlight frame. Init generates a bevelled border mesh and a
 * background quad for the given size, and Show and Hide tween each part's material _TintColor over
 * a quarter second. The highlight renders the same mesh as the background. The meshes are created
 * at runtime and flagged not to be saved.
 */
using UnityEngine;

public class VegasAnticipationFrame : MonoBehaviour {

	[SerializeField]
	private MeshFilter m_FrameMesh;

	[SerializeField]
	private MeshFilter m_BackgroundMesh;

	[SerializeField]
	private MeshFilter m_HighLightMesh;

	/// <summary>
	/// How far the border's outer edge reaches past its inner edge on both axes, in mesh units.
	/// </summary>
	private float m_FrameExtent = 40f;

	public void Init(float height, float width, float depth) {
		
		m_FrameMesh.sharedMesh = buildFrameMesh(height, width);
		m_BackgroundMesh.sharedMesh = buildBackgroundMesh(height, width);
		// Moves the background along its local forward axis by depth, which separates it from the
		// border in z.
		m_BackgroundMesh.transform.Translate(Vector3.forward * depth);
		m_HighLightMesh.sharedMesh = m_BackgroundMesh.sharedMesh;
	}

	public void Show() {

		// Go.from tweens from the given colour to the material's current one, so each part fades
		// in from transparent. The highlight starts from transparent black instead of transparent
		// white.
		GoTweenConfig _config = new GoTweenConfig().materialColor(new Color(1f, 1f, 1f, 0f), "_TintColor", false);

		Go.from(m_FrameMesh.gameObject, 0.25f, _config);
		Go.from(m_BackgroundMesh.gameObject, 0.25f, _config);
		Go.from(m_HighLightMesh.gameObject, 0.25f, new GoTweenConfig().materialColor(new Color(0f, 0f, 0f, 0f), "_TintColor", false));
	}

	public void Hide() {

		// Go.to with the same colours fades each part out. The objects stay alive, and the caller
		// destroys them.
		GoTweenConfig _config = new GoTweenConfig().materialColor(new Color(1f, 1f, 1f, 0f), "_TintColor", false);

		Go.to(m_FrameMesh.gameObject, 0.25f, _config);
		Go.to(m_BackgroundMesh.gameObject, 0.25f, _config);
		Go.to(m_HighLightMesh.gameObject, 0.25f, new GoTweenConfig().materialColor(new Color(0f, 0f, 0f, 0f), "_TintColor", false));
	}

	/// <summary>
	/// Stops any tweens still targeting the children, so none keep running on destroyed objects.
	/// </summary>
	private void OnDestroy() {
		Go.killAllTweensWithTarget(m_FrameMesh.gameObject);
		Go.killAllTweensWithTarget(m_BackgroundMesh.gameObject);
		Go.killAllTweensWithTarget(m_HighLightMesh.gameObject);
	}

	/// <summary>
	/// Builds four trapezoid strips (top, right, bottom, left), each with its own four vertices:
	/// two on the inner rectangle and two pushed diagonally out by m_FrameExtent, which gives
	/// mitred corners. Both insets use width. For example, width 200 and height 600 give halves of
	/// 100-12.5=87.5 and 300-12.5=287.5, so the inner top edge spans x ±87.5 at y 287.5 and the
	/// outer one spans ±127.5 at y 327.5.
	/// </summary>
	private Mesh buildFrameMesh(float height, float width) {
		
		int verticesSize = 16;
		Vector3[] _vertices = new Vector3[verticesSize];

		int _triangleSize = 24;
		int[] _triangles = new int[_triangleSize];

		Vector2[] _uv = new Vector2[verticesSize];

		float _halfWidth = width / 2f - width * 0.0625f;
		float _halfHeight = height / 2f - width * 0.0625f;

		// up triangle
		_vertices[0] = new Vector3(-_halfWidth, _halfHeight);
		_vertices[1] = new Vector3(_halfWidth, _halfHeight);
		_vertices[2] = new Vector3(-_halfWidth - m_FrameExtent, _halfHeight + m_FrameExtent);
		_vertices[3] = new Vector3(_halfWidth + m_FrameExtent, _halfHeight + m_FrameExtent);

		// v is 0 on the inner edge and 1 on the outer edge. u moves by one across each strip (1 to
		// 0, 0 to -1, -2 to -1, -2 to -3), so the texture's u range is laid once along each side.
		_uv[0] = new Vector2(1f,0f);
		_uv[1] = new Vector2(0f,0f);
		_uv[2] = new Vector2(1f,1f);
		_uv[3] = new Vector2(0f,1f);

		// right triangle
		_vertices[4] = new Vector3(_halfWidth, _halfHeight);
		_vertices[5] = new Vector3(_halfWidth, -_halfHeight);
		_vertices[6] = new Vector3(_halfWidth + m_FrameExtent, _halfHeight + m_FrameExtent);
		_vertices[7] = new Vector3(_halfWidth + m_FrameExtent, -_halfHeight - m_FrameExtent);

		_uv[4] = new Vector2(0f,0f);
		_uv[5] = new Vector2(-1f,0f);
		_uv[6] = new Vector2(0f,1f);
		_uv[7] = new Vector2(-1f,1f);

		// down triangle
		_vertices[8] = new Vector3(-_halfWidth, -_halfHeight);
		_vertices[9] = new Vector3(_halfWidth, -_halfHeight);
		_vertices[10] = new Vector3(-_halfWidth - m_FrameExtent, -_halfHeight - m_FrameExtent);
		_vertices[11] = new Vector3(_halfWidth + m_FrameExtent, -_halfHeight - m_FrameExtent);

		_uv[8] = new Vector2(-2f, 0f);
		_uv[9] = new Vector2(-1f, 0f);
		_uv[10] = new Vector2(-2f, 1f);
		_uv[11] = new Vector2(-1f, 1f);

		// left triangle
		_vertices[12] = new Vector3(-_halfWidth, -_halfHeight);
		_vertices[13] = new Vector3(-_halfWidth, _halfHeight);
		_vertices[14] = new Vector3(-_halfWidth - m_FrameExtent, -_halfHeight - m_FrameExtent);
		_vertices[15] = new Vector3(-_halfWidth - m_FrameExtent, _halfHeight + m_FrameExtent);

		_uv[12] = new Vector2(-2f, 0f);
		_uv[13] = new Vector2(-3f, 0f);
		_uv[14] = new Vector2(-2f, 1f);
		_uv[15] = new Vector2(-3f, 1f);

		int offset = 0;

		// The index order differs between strips because their vertices are laid out mirrored.
		// Every triangle winds clockwise when viewed looking along +z, which is the order Unity
		// treats as front-facing.
		_triangles[0] = offset;
		_triangles[1] = offset + 3;
		_triangles[2] = offset + 1;
		_triangles[3] = offset;
		_triangles[4] = offset + 2;
		_triangles[5] = offset + 3;

		offset = 4;

		_triangles[6] = offset;
		_triangles[7] = offset + 3;
		_triangles[8] = offset + 1;
		_triangles[9] = offset;
		_triangles[10] = offset + 2;
		_triangles[11] = offset + 3;

		offset = 8;

		_triangles[12] = offset;
		_triangles[13] = offset + 1;
		_triangles[14] = offset + 3;
		_triangles[15] = offset;
		_triangles[16] = offset + 3;
		_triangles[17] = offset + 2;

		offset = 12;

		_triangles[18] = offset;
		_triangles[19] = offset + 3;
		_triangles[20]= offset + 1;
		_triangles[21] = offset;
		_triangles[22] = offset + 2;
		_triangles[23] = offset + 3;

		Mesh frameMesh = new Mesh();
		// Keeps the runtime mesh out of saved scenes and builds.
		frameMesh.hideFlags = HideFlags.DontSaveInEditor | HideFlags.DontSaveInBuild;
		frameMesh.vertices = _vertices;
		frameMesh.uv = _uv;
		frameMesh.triangles = _triangles;
		frameMesh.RecalculateBounds();

		return frameMesh;
	}

	/// <summary>
	/// A single quad that covers the inner rectangle plus a quarter of m_FrameExtent (10 units at
	/// the default 40) on each side, so it tucks under the border's inner edge.
	/// </summary>
	private Mesh buildBackgroundMesh(float height, float width) {
		int verticesSize = 4;
		Vector3[] _vertices = new Vector3[verticesSize];

		int _triangleSize = 6;
		int[] _triangles = new int[_triangleSize];

		Vector2[] _uv = new Vector2[verticesSize];

		float _halfWidth = width / 2f - width * 0.0625f;
		float _halfHeight = height / 2f - width * 0.0625f;

		_vertices[0] = new Vector3(-_halfWidth - m_FrameExtent * 0.25f, _halfHeight + m_FrameExtent * 0.25f);
		_vertices[1] = new Vector3(_halfWidth + m_FrameExtent * 0.25f, _halfHeight + m_FrameExtent * 0.25f);
		_vertices[2] = new Vector3(_halfWidth + m_FrameExtent * 0.25f, -_halfHeight - m_FrameExtent * 0.25f);
		_vertices[3] = new Vector3(-_halfWidth - m_FrameExtent * 0.25f, -_halfHeight - m_FrameExtent * 0.25f);

		// u runs from 0.75 at the top to 0.25 at the bottom, and v runs from left to right. The
		// texture is therefore turned a quarter turn, and only the middle half of its u range is
		// sampled.
		_uv[0] = new Vector2(0.75f, 0f);
		_uv[1] = new Vector2(0.75f, 1f);
		_uv[2] = new Vector2(0.25f, 1f);
		_uv[3] = new Vector2(0.25f, 0f);

		_triangles[0] = 0;
		_triangles[1] = 1;
		_triangles[2] = 2;
		_triangles[3] = 0;
		_triangles[4] = 2;
		_triangles[5] = 3;

		Mesh backgroundMesh = new Mesh();
		backgroundMesh.hideFlags = HideFlags.DontSaveInEditor | HideFlags.DontSaveInBuild;
		backgroundMesh.vertices = _vertices;
		backgroundMesh.uv = _uv;
		backgroundMesh.triangles = _triangles;
		backgroundMesh.RecalculateBounds();

		return backgroundMesh;
	}



}
