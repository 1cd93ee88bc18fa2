/// <summary>
/// Name and count of one item; ItemsAttrs.get finds it by name.
/// </summary>
[System.Serializable]
public class ItemValues {
    public string name;
    public int count;
}
