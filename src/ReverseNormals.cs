/*
 * Turns a mesh inside out at start. It negates every normal and swaps two indices of each triangle
 * to flip its winding, then gives the flipped mesh to the object's MeshCollider.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class ReverseNormals : MonoBehaviour
{   
void Start()
{
MeshFilter filter = GetComponent(typeof (MeshFilter)) as MeshFilter;
if(filter != null)
{
Mesh mesh = filter.mesh;

// Reverse the normals
Vector3[] normals = mesh.normals;
for (var i=0;i<normals.Length;i++) normals[i] = -normals[i];
mesh.normals = normals;

// Reverse the triangles
for (var m=0;m<mesh.subMeshCount;m++)
{
int[] triangles = mesh.GetTriangles(m);
for (var i=0;i<triangles.Length;i+=3)
{
var temp = triangles[i];
triangles[i] = triangles[i+1];
triangles[i+1] = temp;
}
mesh.SetTriangles(triangles, m);
}
}

gameObject.GetComponent<MeshCollider>().sharedMesh = filter.mesh;
}
}
