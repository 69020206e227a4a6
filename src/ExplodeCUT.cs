/*
 * Cuts the Target mesh into three slices with the PrimitivesPro MeshCutter when an on-screen GO
 * button is pressed. The first cut splits Target into cut0 and cut1, and the second splits cut1
 * into cut2 and cut3. Tangents are rebuilt on the three kept slices, the intermediate cut1 is
 * destroyed and Target is hidden. cut0 and cut3 join DetachObject, and every object in that list
 * is unparented and given a rigidbody, collider, small upward impulse and random spin; cut2 gets
 * no physics here.
 */
using UnityEngine;
using System.Collections.Generic;
using PrimitivesPro.Utils;
using PrimitivesPro.GameObjects;
using PrimitivesPro.MeshCutting;

public class ExplodeCUT : MonoBehaviour {

				private MeshCutter cutter;
	
				public GameObject Target;
				private GameObject cut0;
				private GameObject cut1;
				private GameObject cut2;
				private GameObject cut3;
    private float GenerationTimeMS1;				
    private float GenerationTimeMS2;				
	
				private PrimitivesPro.Utils.Plane plane1;
				private PrimitivesPro.Utils.Plane plane2;
	
				public List<GameObject> DetachObject;


																void Start() {
                                cutter = new MeshCutter();
                                // Both planes use Target's right axis and sit three units either
                                // side of it, fixed from Target's pose at Start.
                                plane1 = new PrimitivesPro.Utils.Plane( Target.transform.right, Target.transform.position + Target.transform.right*3);
                                plane2 = new PrimitivesPro.Utils.Plane( Target.transform.right, Target.transform.position - Target.transform.right*3);
																}
																
 void Update (){
	
	}
	
	
	void OnGUI() {
	  
		// Integer arithmetic runs before the float conversion: at screen width 1000 the button is
		// 125 by 62, since 50000/800 truncates from 62.5.
		float width  = 100 * Screen.width / 800;
		float height  = 50 * Screen.width / 800;
		
		if (GUI.Button(new Rect(0, 0,width,height),"GO")) {
			ExplodeCraft();
		}
		
		
	}
	
	private void ExplodeCraft()
	{
		// Once Target is hidden, further presses do nothing.
		if (!Target.activeSelf) return;
		ContourData contourData;
		GenerationTimeMS1 = cutter.Cut( Target, plane1, true, false, out cut0, out cut1, out contourData  ); 
		GenerationTimeMS2 = cutter.Cut( cut1, plane2, true, false, out cut2, out cut3, out contourData  ); 
		
		Utils.Log (GenerationTimeMS1 +" -- "+GenerationTimeMS2);
		
		MeshFilter mf = (MeshFilter)cut0.GetComponent("MeshFilter");
		TangentSolver(mf.mesh);
		mf = (MeshFilter)cut2.GetComponent("MeshFilter");
		TangentSolver(mf.mesh);
		mf = (MeshFilter)cut3.GetComponent("MeshFilter");
		TangentSolver(mf.mesh);

    Target.SetActive(false);
		Object.Destroy(cut1);
		
		DetachObject.Add(cut0);
		DetachObject.Add(cut3);

		
		foreach(GameObject element in DetachObject) {
			element.transform.parent = null;
			element.AddComponent<Rigidbody>();
			element.AddComponent<BoxCollider>();
			element.rigidbody.AddRelativeForce(0,10,0, ForceMode.Impulse);
			element.rigidbody.AddRelativeTorque(10*Utils.nbRandomSens(),0,10*Utils.nbRandomSens(), ForceMode.Impulse);
		}
		
		
		return;

	
	}
	/// <summary>
	/// Builds per-vertex tangents by solving each triangle's edges against its UV differences for
	/// the directions in which u and v increase, then summing those onto its three vertices. Each
	/// sum is then made perpendicular to the vertex normal and unit length. The mesh needs normals
	/// and UVs for every vertex.
	/// </summary>
	private static void TangentSolver(Mesh theMesh) {
    int vertexCount = theMesh.vertexCount;
    
    Vector3[] vertices = theMesh.vertices;
    Vector3[] normals = theMesh.normals;
    Vector2[] texcoords = theMesh.uv;
    int[] triangles = theMesh.triangles;
    int triangleCount = triangles.Length/3;
    Vector4[] tangents = new Vector4[vertexCount];
    Vector3[] tan1 = new Vector3[vertexCount];
    Vector3[] tan2 = new Vector3[vertexCount];    
    
    int tri = 0;
    for (int i = 0; i < (triangleCount); i++)
    {
        int i1 = triangles[tri];
        int i2 = triangles[tri+1];
        int i3 = triangles[tri+2];
        
        Vector3 v1 = vertices[i1];
        Vector3 v2 = vertices[i2];
        Vector3 v3 = vertices[i3];
        
        Vector2 w1 = texcoords[i1];
        Vector2 w2 = texcoords[i2];
        Vector2 w3 = texcoords[i3];
        
        float x1 = v2.x - v1.x;
        float x2 = v3.x - v1.x;
        float y1 = v2.y - v1.y;
        float y2 = v3.y - v1.y;
        float z1 = v2.z - v1.z;
        float z2 = v3.z - v1.z;
        
        float s1 = w2.x - w1.x;
        float s2 = w3.x - w1.x;
        float t1 = w2.y - w1.y;
        float t2 = w3.y - w1.y;
        
        // r is the inverse of the triangle's UV-space determinant; a zero determinant makes it
        // infinite.
        float r = 1.0f / (s1 * t2 - s2 * t1);
        Vector3 sdir = new Vector3((t2 * x1 - t1 * x2) * r, (t2 * y1 - t1 * y2) * r, 
                (t2 * z1 - t1 * z2) * r);
        Vector3 tdir = new Vector3((s1 * x2 - s2 * x1) * r, (s1 * y2 - s2 * y1) * r, 
                (s1 * z2 - s2 * z1) * r);

        tan1[i1] += sdir;
        tan1[i2] += sdir;
        tan1[i3] += sdir;

        tan2[i1] += tdir;
        tan2[i2] += tdir;
        tan2[i3] += tdir;
        
        tri += 3;
    }
    
    for (int i = 0; i < (vertexCount); i++)
    {
        Vector3 tgt = normals[i];
        Vector3 tmp = tan1[i];
        Vector3.OrthoNormalize(ref tgt, ref tmp);
        
        tangents[i].x = tmp.x;
        tangents[i].y = tmp.y;
        tangents[i].z = tmp.z;
        // w is -1 when normal × tangent points against the summed v direction, marking mirrored
        // UVs.
        tangents[i].w = (Vector3.Dot(Vector3.Cross(tgt, tmp), tan2[i]) < 0d ) ? -1.0f : 1.0f;
    }
    theMesh.tangents = tangents;
 
}
}
