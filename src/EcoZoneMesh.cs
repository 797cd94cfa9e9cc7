/*
 * Builds a flat strip 3.7 units wide that follows a street's Bezier curve between two curve times.
 * Init must run first: it sets up the renderer through the base, registers the zone with the
 * street and copies the eco_zone material. While DynamicLength is on, each Update rebuilds the
 * vertices with a start time that moves toward the curve's start as the player's speed rises;
 * setting it to false freezes the strip.
 */
using UnityEngine;
using System.Linq;

public class EcoZoneMesh : GeneratedMesh
{
	private StreetElement street;
	private BezierCurve bezier;
	private Material mat;
	/// <summary>
	/// Each sample gives two vertices, so 20 samples make 40 vertices and 19 quads.
	/// </summary>
	private int segmentCount = 20;
	private float width;
	private bool dynamicLength = false;
	private float startTime;
	/// <summary>
	/// The start time given to Init, kept as the base that the dynamic length scales.
	/// </summary>
	private float startTimeInitial;
	private float endTime = 1.0f;
	
	public BezierCurve Bezier {
		get { return bezier; }
	}
	
	public Material Mat {
		get { return mat; }
	}
	
	public bool DynamicLength {
		get { return dynamicLength; }
		set {
			 dynamicLength = value;
		}
	}
	
	public float StartTime {
		get { return startTime; }
		set {
			startTime = value;
		}
	}
	
	public float EndTime {
		get { return endTime; }
	}
	
	public override void Awake ()
	{
		base.Awake();
		
		meshName = "EcoZoneMesh";
	}
	
	public void Init (StreetElement pstreet, float pstartTime, float pendTime, bool pdynamic) {
		base.Init();
		
		street = pstreet;
		street.EcoZones.Add( this );
		
		// A copy of the shared material, so tinting this zone leaves other users of it unchanged.
		mat = new Material( MaterialManager.Get( "eco_zone" ) );
		meshRenderer.material = mat;
		
		bezier = street.Bezier;
		width = 3.7f;
		
		// Clamps keep 0 <= startTime <= endTime <= 1. For example, start 0.8 and end 0.5 give
		// start 0.5 and end 0.8.
		startTime = Mathf.Clamp( pstartTime, 0.0f, pendTime);
		endTime = Mathf.Clamp( pendTime, pstartTime, 1.0f);
		
		startTimeInitial = startTime;
		
		dynamicLength = pdynamic;
	}
	
	public override void Generate ()
	{
		base.Generate();
		
		PostGenerate();
	}
	
	protected override void GenerateMesh ()
	{
		base.GenerateMesh();
		
		if (dynamicLength) {
			// For example, an initial start of 0.6 at half top speed gives 0.3, and at or above
			// top speed it gives 0, the curve's start.
			startTime = startTimeInitial*(1.0f - Mathf.Min( GameController.Instance.playerVehicle.Speed / GameController.Instance.playerVehicle.SpeedMax, 1.0f ));
		}

		int index = 0;
		
		vertices = new Vector3[segmentCount*2];
		
		for (int i = 0; i < segmentCount; i++) {
			Vector3 point = BezierUtils.GetPoint( CalculateBezierTime( (float)i/(float)(segmentCount-1) ), bezier );
			// Curve points are turned into this object's local space, the space that mesh vertices
			// use.
			point = transform.InverseTransformPoint( point );
			
			Vector3 pointA = point;
			Vector3 pointB = point;
			
			Vector3 point0 = Vector3.zero;
			Vector3 point1 = Vector3.zero;
			
			// The first sample has no predecessor, so its direction comes from the next sample.
			if (i == 0) {
				point0 = BezierUtils.GetPoint( CalculateBezierTime((float)(i+1)/(float)(segmentCount-1)), bezier );
				point0 = transform.InverseTransformPoint( point0 );
				
				point1 = point0 - point;
			} else {
				point0 = BezierUtils.GetPoint( CalculateBezierTime((float)(i-1)/(float)(segmentCount-1)), bezier );
				point0 = transform.InverseTransformPoint( point0 );
				
				point1 = point - point0;
			}
			
			// Crossing the direction with up gives a horizontal sideways vector for the strip's
			// two edges.
			Vector3 widthDirection = Vector3.Cross( point1, Vector3.up ).normalized;
			
			pointA = point + widthDirection*(width/2.0f) + new Vector3(0.0f, 0.1f, 0.0f);
			pointB = point - widthDirection*(width/2.0f) + new Vector3(0.0f, 0.1f, 0.0f);
			
			vertices[index] = pointA;
			vertices[index+1] = pointB;
			
			index += 2;
		}
		
		mesh.vertices = vertices;
		
		// With 40 vertices this gives (40-2)×3 = 114 indices, six for each of 19 quads.
		triangles = new int[(vertices.Length-2)*3];
		int triIndex = 0;
		
		for (int i = 0; i < triangles.Length; i+=6) {
			//Right
			triangles[i+0] = triIndex+0;
			triangles[i+1] = triIndex+3;
			triangles[i+2] = triIndex+1;
			
			//Left
			triangles[i+3] = triIndex+0;
			triangles[i+4] = triIndex+2;
			triangles[i+5] = triIndex+3;
			
			// Each quad joins the vertex pair at triIndex and triIndex+1 to the next pair; the
			// last quad uses vertices 36 to 39.
			triIndex += 2;
		}
		
		mesh.triangles = triangles;
		
		mesh.RecalculateBounds();
	}
	
	/// <summary>
	/// Maps 0..1 onto the startTime..endTime range. For example, start 0.2, end 0.8 and pt 0.5 give
	/// 0.2 + 0.5 × 0.6 = 0.5.
	/// </summary>
	private float CalculateBezierTime (float pt) {
		pt = Mathf.Clamp( startTime + pt * (endTime - startTime), 0.0f, 1.0f );
		return pt;
	}
	
	public override void Update ()
	{
		base.Update();
		
		if (dynamicLength) {
			GenerateMesh();
		}
	}
	
	protected override void CalculateUVs ()
	{
		base.CalculateUVs();
		
		uvs = new Vector2[vertices.Length];
		int index = 0;
		// With 40 vertices the step is 1/20, so V runs 0, 0.05, ... 0.95 along the strip while U
		// spans 0 to 1 across it.
		float step = 1.0f / (vertices.Length/2.0f);
		for (int i = 0; i < uvs.Length; i+=2) {
			float p = index * step;
			uvs[i] = new Vector2( 0.0f, p );
			uvs[i+1] = new Vector2( 1.0f, p );
			
			index++;
		}
		
		mesh.uv = uvs;
		
		GetComponent<Renderer>().material.mainTextureScale = new Vector2( 1.0f, vertices.Length );
	}
}
