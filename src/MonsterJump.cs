/*
 * Monster on a tile that removes itself from its tile layer once its jump animation reaches
 * normalizedTime 1. A click starts a hunt for monsterName and removes it at once.
 */
using UnityEngine;

public class MonsterJump : MonoBehaviour {
    public string monsterName;

    public GameObject sprite;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        Animator anim = sprite.GetComponent<Animator>();
        // normalizedTime reaches 1 at the end of the first pass through the current state.
        if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
        {
            TileMapLayer map = (TileMapLayer)gameObject.GetComponent<TileObject>().map;
            map.removeObject(gameObject.GetComponent<TileObject>());
            GameObject.Destroy(gameObject);
        }
    }

    //Botões
    public void OnClick()
    {
        MonsterCatchManager.startHunt(monsterName);
        TileMapLayer map = (TileMapLayer)gameObject.GetComponent<TileObject>().map;
        map.removeObject(gameObject.GetComponent<TileObject>());
        GameObject.Destroy(gameObject);
    }
}
