/*
 * Defines the data types edited in the inspector, plus a component whose Awake copies them into
 * the static setting tables that every other component reads. Tile graphic sets define the status
 * layer names and their sprites. Player graphic sets add sprites only. Creature sets add names,
 * sprites and stats. Environmental entries give each layer its growth per tick and its sorting
 * order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

[System.Serializable]

public struct GraphicSet
{
    public string        name;
    public List<Sprite>  Graphics;
}
[System.Serializable]

public struct CreatureSettings
{
    public string name;
    public string foodSource;
    public double foodNutrition;
    public double eatRate;
    public double metabolism;
    public double initalNutrition;
    public List<Sprite> Graphics;
}

[System.Serializable]
public struct PlayerSetting
{
    public float          speed;
    public Color          highlight;
}

[System.Serializable]
public struct Environmental
{
    public string name;
    public double growth;
    public int    layer;
}


public class GameSettings : MonoBehaviour
{
    public                             float         tickrate = 1;
    [SerializeField]         private   PlayerSetting playerSetting;
    [SerializeField] public            List<GraphicSet>  tileGraphics = new List<GraphicSet>();
    [SerializeField] public            List<GraphicSet>  playerGraphics = new List<GraphicSet>();
    [SerializeField] public            List<Environmental>  environmental = new List<Environmental>();
    [SerializeField] public            List<CreatureSettings> cretures = new List<CreatureSettings>();

    /// <summary>
    /// Runs in Awake so the tables are filled before the Start and Update methods that read them.
    /// </summary>
    private void Awake()
    {
        setting.tickrate = tickrate;
        setting.playerSetting = playerSetting;
        foreach (GraphicSet set in tileGraphics)
        {
            // The order of statusNames is the order in which tiles create, grow and draw their
            // layers.
            setting.statusNames.Add(set.name);
            // Tile, player and creature sets all add to the same graphics dictionary, so a name
            // repeated anywhere across them makes Add throw.
            setting.graphics.Add(set.name, set.Graphics);
        }
        foreach (GraphicSet set in playerGraphics)
        {
            setting.graphics.Add(set.name, set.Graphics);
        }
        // Each creature goes into three tables under its name: its name list entry, its sprites
        // and its stats.
        foreach (CreatureSettings set in cretures)
        {
            setting.creaturesNames.Add(set.name);
            setting.graphics.Add(set.name, set.Graphics);
            creatureStats stats = new creatureStats();
            stats.foodNutrition  = set.foodNutrition;
            stats.foodSource     = set.foodSource;
            stats.eatRate        = set.eatRate;
            stats.metabolism     = set.metabolism;
            stats.initalNutrition = set.initalNutrition;
            setting.creatures.Add(set.name, stats);
        }
        // Tile reads enviroment[layer] for every status layer, so each tile graphic name needs a
        // matching environmental entry.
        foreach (Environmental set in environmental)
        {
            enviromentStats stats = new enviromentStats();
            stats.growth = set.growth;
            stats.layer  = set.layer;
            setting.enviroment.Add(set.name, stats);
        }
    }
}
