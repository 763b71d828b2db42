/*
 * On Awake, quadruples the size of the shared mesh's recalculated bounds about the same centre,
 * which affects every object using that mesh.
 */
using UnityEngine;

public class MeshBoundExtender : MonoBehaviour
{
    void Awake()
    {
        var mesh = GetComponent<MeshFilter>().sharedMesh;
        mesh.RecalculateBounds();
        var bounds = mesh.bounds;
        bounds.size = bounds.size * 4;
        mesh.bounds = bounds;
        GetComponent<MeshFilter>().sharedMesh = mesh;
    }
}
