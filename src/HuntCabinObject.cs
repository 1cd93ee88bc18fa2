/*
 * Trap whose progress bar fills over wall-clock time. It collects monsters of its rarity from the
 * MonsterMap cells under its area, and it fills at huntSpeed/60 per second only if it found any.
 * Moving the trap restarts the timer and rescans. unload draws a monster weighted by hunt speed
 * and either adds capacity units of it or pays money, then restarts.
 */
using UnityEngine;
using System.Collections.Generic;

public class HuntCabinObject : MonoBehaviour {
    public int capacity = 3;
    public int rarity = 1;
    /// <summary>
    /// i, j give the area's top-left as an offset back from the object's tile. lines and cols give
    /// the area's size.
    /// </summary>
    public int i, j;
    public int lines, cols;
    public float huntSpeed;
    public float priceFactor = 2;

    public TileObject o;

    public bool convertToMoney;

    private Animator a;

    /// <summary>
    /// Start of the current fill. HuntCabinsMap overwrites it from saved data.
    /// </summary>
    public System.DateTime t;
    private float speed;

    private List<string> monsters = new List<string>();

    /// <summary>
    /// Tile seen on the previous Update; -1 until Start runs.
    /// </summary>
    private int i0 = -1, j0 = -1;

	public void Start () {
        a = o.rotations[0].o.GetComponentInChildren<Animator>();
        updateSpeed();
        i0 = o.i;
        j0 = o.j;
        t = System.DateTime.Now;
	}

    public void clear()
    {
        monsters.Clear();
    }

    public void addMonster(string name)
    {
        // Only exact rarity matches are kept. A name listed by several cells is added once per
        // cell, which raises its weight in unload.
        if(MonsterAttrs.get(name).rarity == rarity)
        {
            monsters.Add(name);
        }
    }

    public void addMonsters(List<string> names)
    {
        foreach (string name in names) {
            this.addMonster(name);
        }
    }
	
	// Update is called once per frame
	public void Update () {
        float bar = getBarFill();

        // Any change of tile restarts the fill and rebuilds the monster list for the new area.
        if(i0 != o.i || j0 != o.j)
        {
            t = System.DateTime.Now;
            updateSpeed();
        } else
        {
            if(a != null)
            {
                // Idle plays while the bar is full.
                a.SetBool("Idle", bar >= 1);
            }
        }

        i0 = o.i;
        j0 = o.j;
    }

	private void updateSpeed(){
        this.clear();
		
		
		// These loop counters are locals that hide the i0/j0 fields.
		for(int i0 = o.i - i; i0 < o.i - i + lines; i0++)
        {
            for(int j0 = o.j - j; j0 < o.j - j + cols; j0++)
            {
                List<string> monsters = MonsterMap.getMonsters(i0, j0);
                if(monsters != null)
                {
                    this.addMonsters(monsters);
                }
            }
        }
       

        speed = 0;
        if (monsters.Count > 0)
        {
            // For example, huntSpeed 2 gives 1/30 per second, so the bar fills in 30 seconds.
            speed = huntSpeed / 60;
        } 
	}

    public bool hasMonsters()
    {
        return monsters.Count > 0;
    }

    public float getBarFill()
    {
        // Elapsed seconds times speed, capped at 1. A speed of 0 keeps the bar at 0.
        return Mathf.Min(1, (float)System.DateTime.Now.Subtract(t).TotalSeconds * speed);
    }

    public bool complete()
    {
        return this.getBarFill() >= 1;
    }

    public void unload()
    {
        float prob = 0;
		
        foreach (string monster in monsters)
        {
            prob += MonsterAttrs.get(monster).getHuntSpeed();
        }

        // Weighted pick: hunt speeds 1 and 3 give prob 4. With t = 2.5, the running sum 1 falls
        // short and 4 reaches it, so the second monster is chosen. An empty list skips the loop,
        // and only the timer restarts.
        float t = Random.Range(0, prob);
        float at = 0;
        for (int i = 0; i < monsters.Count; i++)
        {
            at += MonsterAttrs.get(monsters[i]).getHuntSpeed();
            if (at >= t)
            {
                MonsterValues mv = MonsterAttrs.get(monsters[i]);
                if (!convertToMoney)
                {
                    // If adding fails, the method returns before the timer restarts, so the bar
                    // stays full.
                    if (!mv.add(capacity))
                    {
                        return;
                    }
                    Analytics.LogEvent("Unload_trap");
                    Analytics.LogEvent("Hunt", "Trap", mv.startValue * capacity);
                } else
                {
                    // Price is floor(value × capacity × priceFactor): 7 × 3 × 2 = 42. When
                    // Money.canAdd refuses, nothing is paid but the timer still restarts.
                    int price = Mathf.FloorToInt(mv.value * capacity * priceFactor);
                    if (Money.canAdd(price))
                    {
                        Money.add(price, transform);
                    }
                }
                break;
            }
        }

        this.t = System.DateTime.Now;
		updateSpeed();
    }
}
