/*
 * Steps through the tutorial pages in _HT, one page per clickNext, with a page counter in the
 * title. After the last page it records the key that HomeControl checks and loads the play scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowTo : MonoBehaviour {

	public	GameObject					_Loading, _TuTo0, _TuTo1;
	public	GameObject[]				_HT;
	public	Text						title;
	private	int							count;

	private string							scnPlay = "Play";
	private string							firstPlayKey = "firstTimePlay";

	void Start () {
		_HT[0].SetActive(true);
		_TuTo0.SetActive(true);
		title.text = "How To Play 1 / " + _HT.Length.ToString();
	}

	void Update(){
		if(Input.GetKeyUp(KeyCode.Escape)){
			_Loading.SetActive(true);
			Application.LoadLevel( 0 );	
		}
	}
	public void clickNext(){
		_HT[count].SetActive(false);
		_TuTo0.SetActive(false);
		_TuTo1.SetActive(false);
		
		count++;
		
		// The second overlay appears only on the second page.
		if(count == 1){
			_TuTo1.SetActive(true);
		}
		
		
		
		if(count >= _HT.Length){

			if(!PlayerPrefs.HasKey(firstPlayKey)){
				PlayerPrefs.SetInt(firstPlayKey, 1);
			}

			_Loading.SetActive(true);
			Application.LoadLevel( scnPlay );	
		}
		else{
			_HT[count].SetActive(true);
			// count is zero-based, so with three pages the second page shows "How To Play 2 / 3".
			title.text = "How To Play " + (count+1).ToString() + " / " + _HT.Length.ToString();
		}
	}
}
