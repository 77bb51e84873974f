/*
 * Draws, in the scene view, the object's own up, forward and right axes at length 2 in full green,
 * blue and red. It also draws the world axes at length 1 with that colour channel lowered to 0.5.
 * Every line starts at the object's position.
 */
using UnityEngine;

public class DrawSampleVecs : MonoBehaviour {
	void OnDrawGizmos() {
		var green = Color.green;
		DrawHelperAtCenter(transform.up, green, 2);
		
		green.g -= 0.5f;
		DrawHelperAtCenter(Vector3.up, green, 1);
		
		var blue = Color.blue;
		DrawHelperAtCenter(transform.forward, blue, 2);
		
		blue.b -= 0.5f;
		DrawHelperAtCenter(Vector3.forward, blue, 1);
		
		var red = Color.red;
		DrawHelperAtCenter(transform.right, red, 2);
		
		red.r -= 0.5f;
		DrawHelperAtCenter(Vector3.right, red, 1);
	}
	
	void DrawHelperAtCenter(Vector3 direction, Color color, float scale) {
		Gizmos.color = color;
		var destination = transform.position + direction*scale;
		Gizmos.DrawLine(transform.position, destination);
	}
}
