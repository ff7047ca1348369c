/*
 * Shows the user level-up banner. UserLevelUp_Appear fills the chip and lucky bonus texts from the
 * user level info table and slides the object to x 8 in half a second. It then waits two seconds
 * and slides the object out to x -400.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using DorteRia.Global;
using DorteRia.Networks;
using DorteRia.Data;

public class Popup_UserLevelUp : MonoBehaviour {
	
	public tk2dTextMesh rewardChip;
	public tk2dTextMesh rewardLuckyBonus;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void UserLevelUp_Appear()
	{
		// user_level counts from one and the table from zero, so level 3 reads entry 2; int.Parse
		// throws if the level is not an integer string.
		rewardChip.text = c_xml.userlevelinfoObj[ int.Parse( GamePlayDatas.xml_ReelSpin.user_level) - 1 ]["reward_chip"]+ " Chips Bonus";
		rewardLuckyBonus.text = c_xml.userlevelinfoObj[ int.Parse( GamePlayDatas.xml_ReelSpin.user_level) - 1 ]["reward_spin"]+ " Lucky Bonus";
		
		HOTween.To(this.gameObject.transform, 0.5f, new TweenParms().Prop("position", new Vector3(8f,0f,-10f)).Ease(EaseType.EaseOutBack).OnStepComplete(UserLevelUp_DisAppear));
		
	}
	
	public void UserLevelUp_DisAppear()
	{
		StartCoroutine("UserLevelUp_DisAppear_Coroutine");
	}
	
	public System.Collections.IEnumerator UserLevelUp_DisAppear_Coroutine()
	{
		yield return new WaitForSeconds(2.0f);
		
		HOTween.To(this.gameObject.transform, 0.5f, new TweenParms().Prop("position", new Vector3(-400f,0f,-10f)).Ease(EaseType.EaseOutBack));
		
	}
}
