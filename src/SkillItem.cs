/*
 * Forwards this item's sID to its ChooseSkill when pickMe is called.
 */
using UnityEngine;

public class SkillItem : MonoBehaviour {

	public int sID;
	public ChooseSkill cControl; 

	public void pickMe() {
		cControl.pickASkill(sID);
	}
}
