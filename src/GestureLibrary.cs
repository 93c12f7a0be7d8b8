using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

/// <summary>
/// The templates of one library, read from StreamingAssets/libName.txt: a line a template, its name
/// then its points as x,y (screen pixels with y negated). A missing file gives an empty library.
/// </summary>
public class GestureLibrary {

	public	List<Gesture>		Library = new List<Gesture>();

	public GestureLibrary(string libName) {
		string path = Path.Combine(Application.streamingAssetsPath, libName + ".txt");
		if(!FileTools.Exists(path)){
			return;
		}
		foreach(string line in FileTools.Read(path).Split('\n')){
			string[] parts = line.Trim().Split(' ');
			if(parts.Length < 2){
				continue;
			}
			List<Vector2> points = new List<Vector2>();
			for(int i=1; i<parts.Length; ++i){
				string[] xy = parts[i].Split(',');
				points.Add(new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
			}
			Library.Add(new Gesture(points, parts[0]));
		}
	}
}
