/*
 * Indexes the inspector tile list by coord at Start. A duplicate coord makes Add throw, and
 * fetchTile throws for an unknown coord.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileManager : MonoBehaviour
{
    [SerializeField]                 List<Tile>     tiles = new List<Tile>();
    public   Dictionary<int, Tile>   worldline = new Dictionary<int, Tile>();

    void Start()
    {
        foreach (Tile t in tiles)
        {
            worldline.Add(t.coord,t);
        }
    }

    public Tile fetchTile(int coord)
    {
        return (worldline[coord]);
    }
}
