/*
 * Holds the result of baking a castle. bake() only marks the data finished and leaves the textures
 * and bounds as they are.
 */
using UnityEngine;

public class BakeCastleData
{
    public bool finished;
    public Texture dayTex;
    public Texture nightTex;
    public Bounds bounds;
}

public class BakeCastle : MonoBehaviour {

	private static BakeCastle b;

	// Use this for initialization
	void Awake () {
		b = this;
	}
	
	public static void bake (Castle castle, BakeCastleData data) {
		data.finished = true;
	}
}
