using UnityEngine;

public class GeneratedMesh : MonoBehaviour
{
	protected MeshRenderer meshRenderer;
	public MeshRenderer MeshRenderer {
		get { return meshRenderer; }
	}
	
	protected MeshFilter meshFilter;
	protected Mesh mesh;
	protected Vector3[] vertices;
	public Vector3[] Vertices {
		get { return vertices; }
	}
	
	protected int[] triangles;
	protected Vector3[] normals;
	protected Vector2[] uvs;
	
	protected string meshName = "Generator Mesh";

	public virtual void Awake () {
		//Nothing here, see Init()
	}
	
	public virtual void Start () {
		
	}
	
	public virtual void OnDestroy () {
		
	}
	
	public virtual void Update () {
		
	}
	
	/// <summary>
	/// Must run before Generate, since it creates the renderer, filter and mesh that generation
	/// writes into.
	/// </summary>
	public virtual void Init () {
		meshRenderer = gameObject.AddComponent<MeshRenderer>();
		meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		meshRenderer.receiveShadows = false;

		meshFilter = gameObject.AddComponent<MeshFilter>();
		
		//If you do this within Awake, it won't save the mesh to the MeshFilter on scene-load
		mesh = new Mesh();
		mesh.name = meshName;
		meshFilter.mesh = mesh;
	}
	
	public virtual void Generate () {
		GenerateMesh();
		
		// Subclasses that produce no vertices leave the mesh untouched.
		if (vertices == null) {
			return;
		}
		
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		
		CalculateNormals();
		mesh.normals = normals;
		
		CalculateUVs();
		mesh.uv = uvs;
		
		PostGenerate();
	}
	
	protected virtual void GenerateMesh () {
		
	}
	
	protected virtual void CalculateNormals () {
		normals = new Vector3[vertices.Length];
		
		for (int i = 0; i < triangles.Length; i+=3 ) {
			Vector3 v0 = vertices[triangles[i+0]];
			Vector3 v1 = vertices[triangles[i+1]];
			Vector3 v2 = vertices[triangles[i+2]];
			
			//Finds the normal per triangle
			Vector3 normal = Vector3.Normalize( Vector3.Cross( v1 - v0, v2 - v0 ) );
			
			//Vertices can get added into multiple triangles
			normals[triangles[i+0]] += normal;
			normals[triangles[i+1]] += normal;
			normals[triangles[i+2]] += normal;
		}
		
		//Vertices can get added in multiple triangles, so we have to normalize the added normals
		for (int i = 0; i < vertices.Length; i++) {
			normals[i] = Vector3.Normalize( normals[i] );
		}
		
		// Unity's recalculation replaces the mesh normals. The computed array only takes effect
		// when Generate assigns it afterwards.
		mesh.RecalculateNormals();
	}
	
	protected virtual void CalculateUVs () {
		uvs = new Vector2[vertices.Length];
		
		for (int i = 0; i < uvs.Length; i++) {
			//Simple world-space UV generation
			uvs[i] = new Vector2(vertices[i].x/4.0f, vertices[i].z/4.0f);
		}
		
		mesh.uv = uvs;
	}
	
	protected virtual void PostGenerate () {
		mesh.RecalculateBounds();
	}
}
