/*
 * Rebuilds a mesh from corner transforms on each Update call, triangulating their offset local
 * positions in the x-y plane and returning those 2D points.
 */
using UnityEngine;
using System.Linq;

public class MeshFormer  {

    Transform[] corners;
    MeshFilter mf;
    Vector3 offset;

	public MeshFormer(Transform[] corners, MeshFilter meshFilter, Vector2 offset) {
        this.corners = corners;
        // The Vector2 offset becomes a Vector3 with z set to zero.
        this.offset = offset;
        mf = meshFilter;
        mf.mesh = new Mesh();
    }
	
	public Vector2[] Update () {
        
        var points3  = corners.Select(c => c.localPosition + offset).ToArray();
        var points = points3.Select(v => new Vector2(v.x, v.y)).ToArray();

        Triangulator tr = new Triangulator(points);
        int[] indices = tr.Triangulate();
        mf.mesh.vertices = points3;
        mf.mesh.triangles = indices;
        return points;

    }
}
