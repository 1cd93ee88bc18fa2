/// <summary>
/// Holds a map's name, locked flag and price; serializable so Unity can store it.
/// </summary>
[System.Serializable]
public class MapValues {
    public string name;
    public bool isLocked;
    public int price;
}
