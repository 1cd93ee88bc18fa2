using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The catch screen: startHunt shows it with the monster hunted.
/// </summary>
public class MonsterCatchManager : MonoBehaviour {
    public Text monster;

    private static MonsterCatchManager m;

    void Awake() {
        m = this;
    }

    public static void startHunt(string name) {
        m.gameObject.SetActive(true);
        m.monster.text = name;
    }
}
