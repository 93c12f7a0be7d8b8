/*
 * Lets the player toggle skill tiles, keeping up to three picks in pick order in
 * CommonStats.chosenSkill, and shows the start button only while three are held.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseSkill : MonoBehaviour {

	public	GameObject[]		skills;
	bool[]						picked;
	public	Color[]				sColor; //0 = normal, 1 = picked
	int							pickCount;
	public	GameObject			startButton;

	void Start () {
		picked = new bool[skills.Length];
		for(int i=0; i<picked.Length; ++i){
			picked[i] = false;
			// Each tile is given its own index so that its click can report that index back to
			// pickASkill.
			skills[i].GetComponent<SkillItem>().sID = i;
		}
	}
	

	public	void	pickASkill(int id){
		if(!picked[id]){
			if(pickCount < 3){
				picked[id] = true;
				CommonStats.chosenSkill[pickCount] = id;
				skills[id].GetComponent<Image>().color = sColor[1];
				pickCount ++;
				
				if(pickCount >= 3){
					startButton.SetActive(true);
				}
			}
		}
		else{
			picked[id] = false;
			skills[id].GetComponent<Image>().color = sColor[0];
			// Removing a pick closes the gap. With [4,1,7] and pickCount 3, unpicking 1 gives slot
			// 1, the loop copies 7 to the left to make [4,7,7], and pickCount drops to 2.
			int slot = System.Array.IndexOf(CommonStats.chosenSkill, id, 0, pickCount);
			for(int i=slot; i>=0 && i<pickCount-1; ++i){
				CommonStats.chosenSkill[i] = CommonStats.chosenSkill[i+1];
			}
			pickCount --;
			startButton.SetActive(false);
		}
	}
}
