/*
 * Builds four name lists, water or ground by day or night, from the monsters of this section plus
 * Legend. getMonsters chooses a list from the time of day and whether waterMap allows placing at
 * the cell. selectMonster then draws from that list, weighted by probability, with a bait boost.
 * Static access goes through the instance last enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterMap : MonoBehaviour {
    public MonsterSection section;

    public SimpleMapLayer waterMap;

    private List<string> waterMonstersDay, waterMonstersNight;
    private List<string> groundMonstersDay, groundMonstersNight;

    /// <summary>
    /// Set in OnEnable. The static methods need an enabled instance whose Start has built the
    /// lists.
    /// </summary>
    static MonsterMap f;

    // Use this for initialization
    void Start () {
        waterMonstersDay = new List<string>();
        waterMonstersNight = new List<string>();
        groundMonstersDay = new List<string>();
        groundMonstersNight = new List<string>();
        foreach(MonsterValues mv in MonsterAttrs.attrs.monstersAttrs)
        {
            // A monster marked for both day and night goes into both lists.
            if(mv.section == section || mv.section == MonsterSection.Legend)
            {
                if(mv.aquatic)
                {
                    if(mv.day)
                    {
                        waterMonstersDay.Add(mv.name);
                    }
                    if(mv.night)
                    {
                        waterMonstersNight.Add(mv.name);
                    }
                } else
                {
                    if (mv.day)
                    {
                        groundMonstersDay.Add(mv.name);
                    }
                    if (mv.night)
                    {
                        groundMonstersNight.Add(mv.name);
                    }
                }
            }
        }
    }

    public static List<string> getMonsters(int i, int j)
    {
        if (!TimeSystem.isNight())
        {
            // The internal list is returned, so a caller that changes it changes later lookups.
            if(f.waterMap != null && f.waterMap.canPlace(i, j))
            {
                return f.waterMonstersDay;
            }
            return f.groundMonstersDay;
        } else
        {
            if (f.waterMap != null && f.waterMap.canPlace(i, j))
            {
                return f.waterMonstersNight;
            }
            return f.groundMonstersNight;
        }
    }

    public static string selectMonster(int i, int j)
    {
        List<string> monsters = getMonsters(i, j);
        if(monsters.Count == 0)
        {
            return string.Empty;
        }

        int option = -1;
        int boost = 0;
        if(BaitManager.inUse() != null)
        {
            // The bait's type plus 2 is the rarity that gets boosted. Without bait, option stays
            // -1 and boost stays 0, so no weight changes.
            option = BaitManager.inUse().type + 2;
            boost = BaitManager.inUse().boost;
        }

        bool anyPickable = false;

        int prob = 0;
        foreach (string s in monsters)
        {
            int p = MonsterAttrs.getProb(s);
            // A draw happens only if some monster with a rarity other than 5 has a positive
            // weight.
            if(MonsterAttrs.get(s).rarity != 5 && p > 0)
            {
                anyPickable = true;
            }
            if (MonsterAttrs.get(s).rarity == option)
            {
                prob += p + boost;
            }
            else
            {
                prob += p;
            }
        }

        if(!anyPickable)
        {
            return string.Empty;
        }

        // Both bounds are ints, so t is a whole number in [0, prob). For example, weights 3 and 5
        // with a boost of 2 on the second give prob 10. With t = 4, the first weight 3 is passed
        // and leaves t = 1, which falls under the second weight 7.
        float t = Random.Range(0, prob);

        foreach (string s in monsters)
        {
            float p = MonsterAttrs.getProb(s);
            float p0 = 0;
            if (MonsterAttrs.get(s).rarity == option)
            {
                p0 = p + boost;
            }
            else
            {
                p0 = p;
            }
            if (t < p0)
            {
                return s;
            }
            t -= p0;
        }

        // If the walk runs off the end, the last monster is returned.
        return monsters[monsters.Count - 1];
    }

	void OnEnable () {
        f = this;
	}

    private void Update()
    {
    }
}
