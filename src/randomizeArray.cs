/*
 * Builds index sequences 0..n-1 and shuffles arrays or ArrayLists in place with a Fisher–Yates
 * pass; each shuffle returns the object it was given.
 */
using UnityEngine;
using System.Collections;

public class randomizeArray : MonoBehaviour {

	public int[] creatAnSimpleIntArray(int theLength){
		int[] creatOne = new int[theLength];
		for (int i = 0; i < theLength; i++) {
			creatOne[i] = i;
		}
		return creatOne;
	}

	public int[] shuffleInt(int[] array){
		for(int i = array.Length - 1; i > 0; i--)
		{
			// Integer Range(0, i + 1) yields 0..i, so an element may stay in place, giving every
			// order an equal chance.
			int r = Random.Range(0, i + 1);
			int tmp = array[i];
			array[i] = array[r];
			array[r] = tmp;
		}
		return array;
	}

	public string[] shuffleStringArray(string[] array){
		for(int i = array.Length - 1; i > 0; i--)
		{
			int r = Random.Range(0, i + 1);
			string tmp = array[i];
			array[i] = array[r];
			array[r] = tmp;
		}
		return array;
	}

	public ArrayList creatSimpleArrayListInt(int max){
		ArrayList creatOne = new ArrayList();
		for (int i = 0; i < max; i++) {
			creatOne.Add(i);
		}
		return creatOne;
	}
	public ArrayList shuffleArrayList(ArrayList array){
		for(int i = array.Count- 1; i > 0; i--)
		{
			int r = Random.Range(0, i + 1);
			// The cast needs every element to be a boxed int.
			int tmp = (int) array[i];
			array[i] = array[r];
			array[r] = tmp;
		}
		return array;
	}

}
