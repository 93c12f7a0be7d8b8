/*
 * Holds a name paired with a float score, both settable after construction.
 */
using UnityEngine;

public class Result {
	public Result(string name, float score) {
		Name = name;
		Score = score;
	}

	public string Name {get;set;}
	public float Score {get;set;}
}
