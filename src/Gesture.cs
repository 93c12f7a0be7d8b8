/*
 * Normalizes one drawn stroke and matches it against a GestureLibrary's templates, which are built
 * by this same constructor. The constructor resamples the stroke to 64 evenly spaced points and
 * rotates them about their centroid by the first point's angle. It then stretches each axis to 250
 * units, recentres the points on the origin and keeps a unit-length copy of the 128 coordinates.
 * Recognize compares this stroke with each template, by that vector or point by point, and returns
 * the nearest name with a score.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One stroke, normalized as a template recognizer does: resampled to a fixed number of points,
/// rotated so its first point lies at angle 0 from the centroid, scaled to a square and moved to
/// the origin. A stroke with no length (a tap) keeps no points and matches nothing.
/// </summary>
public class Gesture {

	static	int					numPoints = 64;
	static	float				squareSize = 250f;

	public	string				Name;
	public	List<Vector2>		Points;
	float[]						vector;

	public Gesture(List<Vector2> points, string name) {
		Name = name;
		Points = resample(points);
		// A stroke with no length stops here with no points and a null vector, and Recognize then
		// returns an empty name with score 0.
		if(Points.Count == 0){
			return;
		}
		Vector2 c = centroid(Points);
		float angle = (float)Math.Atan2(Points[0].y - c.y, Points[0].x - c.x);
		rotateScaleTranslate(-angle);
		vector = new float[numPoints * 2];
		float length = 0f;
		for(int i=0; i<numPoints; ++i){
			vector[2*i] = Points[i].x;
			vector[2*i+1] = Points[i].y;
			length += Points[i].x * Points[i].x + Points[i].y * Points[i].y;
		}
		length = (float)Math.Sqrt(length);
		// Dividing by the vector's length makes the dot product of two strokes equal to their
		// cosine.
		for(int i=0; i<vector.Length; ++i){
			vector[i] /= length;
		}
	}

	/// <summary>
	/// The best template's name and score; an empty name when nothing could be compared.
	/// useCosineDistance compares by the optimal-angle cosine distance, otherwise by the mean
	/// distance between matching points.
	/// </summary>
	public Result Recognize(GestureLibrary library, bool useCosineDistance) {
		string bestName = string.Empty;
		float bestDistance = float.MaxValue;
		if(Points.Count > 0){
			foreach(Gesture template in library.Library){
				float d = useCosineDistance ? cosineDistance(template) : pathDistance(template);
				if(d < bestDistance){
					bestDistance = d;
					bestName = template.Name;
				}
			}
		}
		if(bestName.Length == 0){
			return new Result(string.Empty, 0f);
		}
		// A cosine score is 1 over the angle, capped at a million near 0, so an angle of 0.5
		// scores 2. A path score is 1 minus the mean distance over about 176.8, half the square's
		// diagonal, so a mean of 17.68 scores 0.9.
		float score = useCosineDistance ? 1f / Math.Max(bestDistance, 1e-6f)
			: 1f - bestDistance / (0.5f * (float)Math.Sqrt(2.0) * squareSize);
		return new Result(bestName, score);
	}

	float cosineDistance(Gesture template) {
		float a = 0f, b = 0f;
		for(int i=0; i<vector.Length; i+=2){
			a += template.vector[i] * vector[i] + template.vector[i+1] * vector[i+1];
			b += template.vector[i] * vector[i+1] - template.vector[i+1] * vector[i];
		}
		// b/a gives the rotation that best aligns the two vectors. The cosine at that rotation is
		// clamped to [-1, 1] before Acos, so the distance lies between 0 and π.
		double angle = Math.Atan(b / a);
		return (float)Math.Acos(Math.Clamp(a * Math.Cos(angle) + b * Math.Sin(angle), -1.0, 1.0));
	}

	float pathDistance(Gesture template) {
		float d = 0f;
		for(int i=0; i<numPoints; ++i){
			d += distance(Points[i], template.Points[i]);
		}
		return d / numPoints;
	}

	static List<Vector2> resample(List<Vector2> points) {
		float pathLength = 0f;
		for(int i=1; i<points.Count; ++i){
			pathLength += distance(points[i-1], points[i]);
		}
		List<Vector2> result = new List<Vector2>();
		if(pathLength <= 0f){
			return result;
		}
		// A stroke 630 long gives a step of 10, so 63 steps make 64 points.
		float step = pathLength / (numPoints - 1), walked = 0f;
		List<Vector2> src = new List<Vector2>(points);
		result.Add(src[0]);
		for(int i=1; i<src.Count && result.Count < numPoints; ++i){
			float d = distance(src[i-1], src[i]);
			if(walked + d >= step && d > 0f){
				float t = (step - walked) / d;
				Vector2 q = new Vector2(src[i-1].x + t * (src[i].x - src[i-1].x), src[i-1].y + t * (src[i].y - src[i-1].y));
				result.Add(q);
				// The new point is inserted into the copy so that the next segment is measured
				// from it.
				src.Insert(i, q);
				walked = 0f;
			}
			else{
				walked += d;
			}
		}
		// Rounding can leave the walk a point short, and the last input point fills the rest.
		while(result.Count < numPoints){
			result.Add(src[src.Count - 1]);
		}
		return result;
	}

	void rotateScaleTranslate(float angle) {
		Vector2 c = centroid(Points);
		float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
		float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
		for(int i=0; i<numPoints; ++i){
			float x = Points[i].x - c.x, y = Points[i].y - c.y;
			Points[i] = new Vector2(x * cos - y * sin, x * sin + y * cos);
			minX = Math.Min(minX, Points[i].x); maxX = Math.Max(maxX, Points[i].x);
			minY = Math.Min(minY, Points[i].y); maxY = Math.Max(maxY, Points[i].y);
		}
		// Each axis is stretched to 250 units on its own. The 1e-3 floor keeps a perfectly
		// straight horizontal or vertical stroke from dividing by zero.
		float w = Math.Max(maxX - minX, 1e-3f), h = Math.Max(maxY - minY, 1e-3f);
		for(int i=0; i<numPoints; ++i){
			Points[i] = new Vector2(Points[i].x * squareSize / w, Points[i].y * squareSize / h);
		}
		c = centroid(Points);
		for(int i=0; i<numPoints; ++i){
			Points[i] = new Vector2(Points[i].x - c.x, Points[i].y - c.y);
		}
	}

	static Vector2 centroid(List<Vector2> points) {
		float x = 0f, y = 0f;
		foreach(Vector2 p in points){
			x += p.x;
			y += p.y;
		}
		return new Vector2(x / points.Count, y / points.Count);
	}

	static float distance(Vector2 a, Vector2 b) {
		return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
	}
}
