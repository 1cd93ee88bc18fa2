using UnityEngine;

/// <summary>
/// A layer whose objects come and go: removeObject frees their cells.
/// </summary>
public class TileMapLayer : MapLayer {
}
