/*
 * Picks one reward at Start. A click applies it, shows it on the reward screen, and removes the
 * container from its tile layer.
 */
using UnityEngine;

public class Container : MonoBehaviour {
    private MissionRewardAttr reward;
    public MissionRewardAttr[] rewards;

    // Use this for initialization
	void Start () {
        // reward stays null until Start has run.
        reward = rewards[Random.Range(0, rewards.Length)];
    }
	
	public void OnClick () {
        reward.process();
        RewardScreen.show(TextLang.get("found"), reward, Color.black, Color.white);

        TileMapLayer map = (TileMapLayer)gameObject.GetComponent<TileObject>().map;
        map.removeObject(gameObject.GetComponent<TileObject>());
        GameObject.Destroy(gameObject);
    }
}
