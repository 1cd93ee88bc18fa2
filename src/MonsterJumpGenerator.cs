/*
 * At random intervals it places a jumping monster on a random valid cell in the visible area,
 * using MonsterMap.selectMonster to pick the monster for that cell. mode holds the expected kind
 * and flips after each matching placement, so ground and water monsters tend to alternate.
 */
using UnityEngine;

public class MonsterJumpGenerator : MonoBehaviour {
    public TileObject monsterBase;
    public TileMapLayer objects;
    public float minDelay;
    public float maxDelay;

    private float time = 0;
    private float delay;

    /// <summary>
    /// Flipped only when the placed monster matches the expected kind.
    /// </summary>
    private bool mode = false; //false - ground true - water

	// Use this for initialization
	void Start () {
        // The first wait is drawn from [0, maxDelay]. Later waits are drawn from [minDelay,
        // maxDelay].
        delay = Random.Range(0.0f, maxDelay);
	}
	
	// Update is called once per frame
	void Update () {
        time += Time.deltaTime;
        if(time > delay)
        {
            Bounds b = MainCamera.getVisibleArea();
            Vector2 pos = b.center;
            int i = 0;
            int l, col, wrongKind = 0;
            string selected = string.Empty;
            TileObject o = null;
            do {
                pos = (Vector2)b.min + b.size.x * Vector2.right * Random.value + b.size.y * Vector2.up * Random.value;
                objects.tileMap.pointToTile(pos, out l, out col);
                selected = MonsterMap.selectMonster(l, col);
                if(string.IsNullOrEmpty(selected))
                {
                    // Gives up on this spawn without restarting the timer, so another spawn is
                    // tried on the next frame.
                    return;
                }
                MonsterValues mv = MonsterAttrs.get(selected);
                o = mv.tile;
                // A monster without its own tile uses monsterBase.
                o = o == null ? monsterBase : o;
                // wrongKind counts picks in a row that don't match the expected kind.
                // Such a pick is accepted only after 5 in a row.
                if(mode)
                {
                    if(!mv.aquatic)
                    {
                        wrongKind++;      
                    } else
                    {
                        wrongKind = 0;
                    }
                } 
                if(!mode)
                {
                    if(mv.aquatic)
                    {
                        wrongKind++;
                    } else
                    {
                        wrongKind = 0;
                    }
                }
                // Accepted on a valid cell if the kind matches, or after five wrong-kind picks in
                // a row. For example, when water is expected and five ground monsters come up, the
                // fifth is accepted. The streak also counts picks that landed on invalid cells.
                if (objects.validObject(o, l, col, 0) && (wrongKind <= 0 || wrongKind >= 5))
                {
                    break;
                }
            } while (i++ < 25);

            // A monster is placed only if a spot turned up within the tries.
            if (i <= 25 && objects.validObject(o, l, col, 0))
            {
                TileObject p = Object.Instantiate(o.gameObject).GetComponent<TileObject>();
                objects.placeObject(p, l, col, 0);
                MonsterJump jump = p.GetComponent<MonsterJump>();

                // The clicked monster later starts a hunt under this name.
                jump.monsterName = selected;
                if(mode && MonsterAttrs.get(selected).aquatic)
                {
                    mode = !mode;
                } else if(!mode && !MonsterAttrs.get(selected).aquatic)
                {
                    mode = !mode;
                }

            }

            time = 0;
            delay = Random.Range(minDelay, maxDelay);
        }
	}
}
