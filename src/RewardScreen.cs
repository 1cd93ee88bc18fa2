using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a reward that the player has got.
/// </summary>
public class RewardScreen : MonoBehaviour {
    public Text title;
    public Text reward;

    private static RewardScreen s;

    void Awake() {
        s = this;
    }

    public static void show(string title, MissionRewardAttr reward, Color textColor, Color backColor) {
        s.gameObject.SetActive(true);
        s.title.text = title;
        s.reward.text = "+" + reward.money + " " + reward.item + " x" + reward.count;
    }
}
