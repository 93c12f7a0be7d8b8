/*
 * Turns a mouse or touch stroke into a game action. While the button is held, it collects screen
 * points with y negated and mirrors them onto a line renderer in world space. On release, it
 * matches the points against the "numbers" gesture library. If the result names one of the seven
 * known gestures, it passes that gesture's index to ZSpawn.
 */
using UnityEngine;
using System.Collections.Generic;


///this script take the user's gesture and send it to a gestreLibrary
///to check if it recognized ...
///if it is, tell the spawnner to take action...
public class GesReg : MonoBehaviour {
	GestureLibrary 	glib;
	List<Vector2> 	points;
	public	GameObject	showGes;

	public	GameObject	ldraw;
	LineRenderer	gestureLineRenderer;
	int				vertexCount;

	public	ZSpawn		theSpawn;

	string[]		gName = new string[7] {
		"v", "two", "three", "five", "six", "seven", "nine"
	};






	string				libName = "numbers";
	
	Vector3 virtualKeyPosition = Vector2.zero;
	void Awake (){
		glib = new GestureLibrary(libName);
		points = new List<Vector2>();
		showGes.SetActive(false);
		gestureLineRenderer = ldraw.GetComponent<LineRenderer>();
		ldraw.SetActive(false);
	}
	
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			points.Clear();
			
			gestureLineRenderer.SetVertexCount(0);
			vertexCount = 0;
			ldraw.SetActive(true);
		}
		if(Input.GetMouseButton(0)){
			Vector2 pos =  new Vector2(Input.mousePosition.x, -Input.mousePosition.y);
			points.Add(pos);
			
			virtualKeyPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
			
			// Each held frame adds one vertex, so the vertex count follows the number of points
			// taken.
			gestureLineRenderer.SetVertexCount(vertexCount += 1);
			gestureLineRenderer.SetPosition(vertexCount-1, WorldCoordinateForGesturePoint(virtualKeyPosition));
		}
		if(Input.GetMouseButtonUp(0)){
			ldraw.SetActive(false);
			Gesture gesFromInput = new Gesture(points, string.Empty);
			Result regResult = gesFromInput.Recognize(glib, true);
			// An empty name means no match, and nothing is sent.
			if(regResult.Name.Length > 0){
				int idAction = getGestureID(regResult.Name);
				if(idAction < gName.Length){
					 theSpawn.aGestureMatch(idAction);
				}
			}
		}
	}
	
	int		getGestureID(string gesname){
		// 100 marks an unknown name, and the caller drops any value past the end of gName. For
		// example, "three" returns 2.
		int		theNumber = 100;
		for(int i=0; i<gName.Length;  ++i){
			if(gesname == gName[i]){
				theNumber = i;
				break;
			}
		}
		return theNumber;
	}
	
	Vector3 WorldCoordinateForGesturePoint(Vector3 gesturePoint){
		// The object's z is passed as the depth from the camera for the screen-to-world
		// conversion.
		Vector3 virtualKeyboardPosition = new Vector3(gesturePoint.x, gesturePoint.y, transform.position.z);
		return Camera.main.ScreenToWorldPoint(virtualKeyboardPosition);
	}
}
