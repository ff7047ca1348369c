using UnityEngine;

public class LuckyBonus_Handle : MonoBehaviour {

    public Animator handleAnim;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// PlayAnim re-enables the Animator before playing, so this freezes the handle until then.
    /// </summary>
    public void SetAnimState()
    {
        handleAnim.enabled = false;
    }

    public void PlayAnim()
    {
        if (!handleAnim.enabled)
        {
            handleAnim.enabled = true;
        }
        handleAnim.Play(0);
    }
}
