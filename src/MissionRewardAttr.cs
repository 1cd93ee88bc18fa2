/// <summary>
/// A reward of money and a count of an item.
/// </summary>
[System.Serializable]
public class MissionRewardAttr {
    public int money;
    public string item;
    public int count;

    public void process() {
        if (money > 0 && Money.canAdd(money))
            Money.add(money, null);
        if (count > 0)
            ItemsAttrs.get(item).count += count;
    }
}
