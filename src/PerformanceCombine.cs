using UnityEngine;

/// <summary>
/// a easy way to reduce draw calls script
/// add this script to the topmost parent of your object
/// this script grabs all child mesh filters, combines and hides them, and replaces them with one mesh
/// renderer has to be the same material for all child mesh will be one on only one mesh now
/// </summary>
[RequireComponent( typeof( MeshRenderer ) )]
[RequireComponent( typeof( MeshFilter ) )]
public class PerformanceCombine : MonoBehaviour
{
    void Start()
    {
        // This also returns this object's own MeshFilter, so the loop below deactivates this
        // object as well.
        MeshFilter[] meshFilters = GetComponentsInChildren< MeshFilter>();	//grab all child mesh filters
        CombineInstance[] combine = new CombineInstance[ meshFilters.Length ];	//create a combine array the same size as the mesh filter array
        //assemble the mesh filter array
        for( int i = 0; i < meshFilters.Length; i++ )
        {
            combine[ i ].mesh = meshFilters[ i ].sharedMesh;
            // Each child's world matrix is baked into the combined mesh, which then renders in
            // this object's space, so this object should sit at the world origin.
            combine[ i ].transform = meshFilters[ i ].transform.localToWorldMatrix;
            meshFilters[ i ].gameObject.SetActive( false );	//hide the meshFilter
        }
        transform.GetComponent< MeshFilter >().mesh = new Mesh();	//create a new mesh
        transform.GetComponent< MeshFilter >().mesh.CombineMeshes( combine );	//combine all the child meshes in the array
        // Needed because the loop deactivated this object along with its children.
        transform.gameObject.SetActive( true );	//reactivate the object
    }
}
