/*
 * On Awake, sets the red channel of every vertex colour in this object's mesh to zero and keeps
 * green, blue and alpha.
 */
using UnityEngine;
using System.Collections.Generic;

public class RemoveAllGrass : MonoBehaviour {

	void Awake() {
		removeAllRedPaint();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void removeAllRedPaint() {
		MeshFilter mesh = transform.GetComponent< MeshFilter >();
		if( mesh == null ) {
			return;
		}

		Mesh shared = mesh.mesh;
		if( shared == null ) {
			return;
		}

		int _VerticeCount = shared.vertices.Length;

		if( _VerticeCount < 0 ) {
			return;
		}

		List<Color> _Colors = new List<Color>( _VerticeCount );
		shared.GetColors( _Colors );

		// Requires the mesh to hold a colour for every vertex, because the loop indexes the colour
		// list up to the vertex count.
		for( int i = 0; i < _VerticeCount; i++ ) {
			Color _CurColor = _Colors[ i ];
			_CurColor.r = 0;
			_Colors[ i ] = _CurColor;
		}

		shared.SetColors( _Colors );
	}
}
