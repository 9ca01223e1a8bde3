/*
 * Keeps a PolygonCollider2D matched to the object's changing mesh. Every 0.05 seconds, at the end
 * of a frame, the mesh vertices are copied into the collider's points with z dropped, and the
 * first and last points are swapped.
 */
using UnityEngine;
using System.Collections;

public class ColliderToMesh : MonoBehaviour {
	
	Mesh _mesh;
	Vector3[] _meshVertices;
	PolygonCollider2D _collider;
 Vector2[] _ColliderVertices;
Vector3 _aux=Vector3.zero;
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForEndOfFrame();
		_mesh=this.gameObject.GetComponent<MeshFilter>().mesh;
		_meshVertices = _mesh.vertices;
	_collider=this.gameObject.GetComponent<PolygonCollider2D>();
		_ColliderVertices = _collider.points;
		yield return new WaitForEndOfFrame();
		StartCoroutine(LoopUpdate());
	}
	IEnumerator LoopUpdate(){
		while(true){
			yield return new WaitForSeconds(0.05f);
			yield return new WaitForEndOfFrame();
			_meshVertices = _mesh.vertices;
			_ColliderVertices=new Vector2[_meshVertices.Length];
			for(int i=0;i<_meshVertices.Length;i++){
			_ColliderVertices[i]=_meshVertices[i];
			Debug.Log(_ColliderVertices[i]);
		}
	// The swap exchanges the first and last vertex, so the collider's point order differs from the
	// mesh's vertex order at both ends.
	_aux=_ColliderVertices[_meshVertices.Length-1];
	_ColliderVertices[_meshVertices.Length-1]=_ColliderVertices[0];
	_ColliderVertices[0]=_aux;
	
	_collider.points=_ColliderVertices;
		}
	}
}
