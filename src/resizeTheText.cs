using UnityEngine;
using System;

public class resizeTheText : MonoBehaviour {

	public string ResolveTextSize(string input, int lineLength) {
		
		// Split string by char " "         
		string[] words = input.Split(' ');
		// Prepare result
		string result = "";          
		// Temp line string
		string tempLine = "";          
		for (int i = 0; i < words.Length; i++)
		{
			// Add word
			string temp = tempLine + " " + words[i];
			// If length is bigger than lineLength
			if (temp.Length > lineLength)
			{
				// Add line to result
				result += tempLine + "\n";
				// Remember this word for next line
				tempLine = words[i];
			}
			else
			{
				tempLine = temp;
			}
		}          
		// Add last line to result too
		result += tempLine;          
		// Remove first " " char
		return result.Substring(1, result.Length - 1);
	}
}
