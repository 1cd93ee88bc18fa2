/*
 * Plays the buy/sell success or failure clip once on this object's AudioSource, through static
 * calls using the instance Awake sets; calling them earlier throws.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds on its AudioSource.
/// </summary>
public class Sounds : MonoBehaviour {
    public AudioClip buySellSucess;
    public AudioClip buySellFailed;

    private static Sounds s;

    void Awake() {
        s = this;
    }

    public static void PlayBuySellSucess() {
        s.GetComponent<AudioSource>().PlayOneShot(s.buySellSucess);
    }

    public static void PlayBuySellFailed() {
        s.GetComponent<AudioSource>().PlayOneShot(s.buySellFailed);
    }
}
