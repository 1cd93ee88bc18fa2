/*
 * NPC button that is clickable and shows its "new" marker only while NPC i has a mission and the
 * tutorial is finished.
 */
using UnityEngine;

public class DialogButton : MonoBehaviour {
    public GameObject dialogNew;
    public int i;

	void OnEnable () {
        Globals.npcs.actualNPC = i;
        // Calling Update directly makes the collider and marker correct on the first enabled
        // frame.
        Update();
    }
	
	// Update is called once per frame
	void Update () {
        bool anyMission = Globals.npcs.anyMission(i) && TutorialManager.isFinish();
        GetComponent<Collider2D>().enabled = anyMission;
		if(dialogNew.activeSelf != anyMission)
        {
            dialogNew.SetActive(anyMission);
        }
	}

	//Botões
	void OnClick () {
        MissionScreen.show(this);
	}
}
