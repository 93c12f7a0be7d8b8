/*
 * Draws a looping demo stroke. The object is tweened from point to point through posi, spending
 * moveTime on each leg, and while it moves Update adds its position to the line renderer every
 * frame.
 */
using UnityEngine;
using System.Collections;

public class ExpDraw : MonoBehaviour {
	
	public	Transform[]	posi;
	private	LineRenderer	gestureLineRenderer;
	private	int				vertexCount;
	private	bool			drawing;
	public	float			moveTime = 0.8f;

	void Start () {
		gestureLineRenderer = GetComponent<LineRenderer>();
		StartCoroutine(takeDraw());
	}
	
	
	
	IEnumerator	takeDraw(){
		transform.position = posi[0].position;
		
		// Clearing the line here makes each loop start a fresh stroke.
		gestureLineRenderer.SetVertexCount(0);
		vertexCount = 0;
		drawing = true;
		for(int i=0; i<posi.Length - 1; ++i){
			iTween.MoveTo(gameObject, posi[i+1].position, moveTime);
			yield return new WaitForSeconds(moveTime);
		}
		drawing = false;
		// The finished stroke stays on screen for one second before the next loop clears it.
		yield return new WaitForSeconds(1.0f);
		
		StartCoroutine(takeDraw());
	}
	
	
	// Update is called once per frame
	void Update () {
		if(drawing){
			gestureLineRenderer.SetVertexCount(vertexCount += 1);
			gestureLineRenderer.SetPosition(vertexCount-1, transform.position);
		}
	}
}
