// The start, in the Unity runtime's place: it lays out the scene that the scripts were written for,
// through their own fields, then runs frames for each typed line of keys and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Example
{
    /// <summary>
    /// Seconds of deltaTime per frame, so four frames make one second of game time.
    /// </summary>
    public const float step = 0.25f;

    public static void Main()
    {
        build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // One frame unless the line gives a number; if it gives several, the last one wins.
            int           frames = 1;
            List<KeyCode> keys   = new List<KeyCode>();
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                // Numbers are tried first, so "2" is a frame count and never a key. Other words
                // match key names in any case, as "space", and words that match neither are
                // skipped.
                if (int.TryParse(word, out int n))
                {
                    frames = n;
                }
                else if (Enum.TryParse(word, true, out KeyCode key))
                {
                    keys.Add(key);
                }
            }
            // The keys stay held for every frame of the line, so GetKeyDown is true only on its
            // first frame. It is not true even there if the previous line ended holding the same
            // key, so "space" on two lines in a row registers one press.
            for (int i = 0; i < frames; i++)
            {
                Runtime.Frame(step, keys.ToArray());
            }
            Console.WriteLine(Runtime.Screen() + "\n");
        }
    }

    /// <summary>The scene: settings, prefabs, five tiles with a TileManager, and the player.</summary>
    public static void build()
    {
        GameSettings settings = new GameObject("settings").AddComponent<GameSettings>();
        set(settings, "playerSetting", new PlayerSetting { speed = 0.5f, highlight = new Color(0.3f, 0.3f, 0.3f, 0) });
        settings.tileGraphics.Add(art("grass", "grass1", "grass2", "grass3"));
        settings.tileGraphics.Add(art("flowers", "flowers1", "flowers2", "flowers3"));
        foreach (string n in new[] { "idle", "run", "grassHold", "grassRun", "flowersHold", "flowersRun" })
        {
            settings.playerGraphics.Add(art(n, n));
        }
        settings.environmental.Add(new Environmental { name = "grass", growth = 0.5, layer = 1 });
        settings.environmental.Add(new Environmental { name = "flowers", growth = 0.25, layer = 2 });
        settings.cretures.Add(new CreatureSettings { name = "rabbit", foodSource = "grass", foodNutrition = 10, eatRate = 1,
                                                     metabolism = 10, initalNutrition = 100, Graphics = sprites("rabbit") });
        settings.cretures.Add(new CreatureSettings { name = "bee", foodSource = "flowers", foodNutrition = 10, eatRate = 0.5,
                                                     metabolism = 10, initalNutrition = 50, Graphics = sprites("bee") });

        // The prefabs root is inactive, so the runtime never wakes, updates, collides or draws
        // these templates, only their copies.
        GameObject prefabs = new GameObject("prefabs");
        prefabs.SetActive(false);
        GameObject layer = child("layer", prefabs);
        layer.AddComponent<SpriteRenderer>();
        GameObject creature = child("creature", prefabs);
        creature.AddComponent<SpriteRenderer>();
        GameObject hungerBar = child("hungerBar", creature);
        // Instantiate copies activeSelf, so each copied bar also starts hidden.
        hungerBar.SetActive(false);
        // The bar and creature reach these objects through private fields. Both lie inside the
        // template, so Instantiate points each copy at its own bar and sprite.
        GameObject hunger = child("hunger", hungerBar);
        hunger.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "hunger" };
        set(hungerBar.AddComponent<HungerBar>(), "hunger", hunger);
        set(creature.AddComponent<Creature>(), "hungerBar", hungerBar.GetComponent<HungerBar>());

        List<Tile> tiles = new List<Tile>();
        // Tiles sit at x 0, 2, 4, 6 and 8 with 2 by 2 boxes. Neighbours are 2 apart, which is not
        // less than (2 + 2) / 2, so tiles never overlap each other.
        for (int i = 0; i < 5; i++)
        {
            GameObject go = new GameObject("tile" + i) { tag = "Tile" };
            go.transform.position = new Vector3(2 * i, 0, 0);
            go.AddComponent<Collider>().size = new Vector3(2, 2, 1);
            Tile tile = go.AddComponent<Tile>();
            tile.coord          = i;
            tile.SpriteObject   = layer;
            tile.CreatureObject = creature;
            tile.SpriteAnchor   = child("anchor", go);
            tile.Ground         = child("ground", go);
            // Besides this ground sprite, tile i starts with grass at level i and flowers at 4 -
            // i, so tile 1 has grass 1 and flowers 3.
            tile.Ground.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "ground" };
            set(tile, "initialConditions", new List<startState> { new startState { name = "grass", level = i },
                                                                  new startState { name = "flowers", level = 4 - i } });
            tiles.Add(tile);
        }
        // Rabbit at x 2, bee at x 6.
        tiles[1].initialCreature = "rabbit";
        tiles[3].initialCreature = "bee";
        set(new GameObject("tileManager").AddComponent<TileManager>(), "tiles", tiles);

        GameObject player = new GameObject("player");
        // From x -2 the probe's 0.2 wide box is 2 from tile 0, past the 1.1 overlap distance, so
        // no tile is touched at first.
        player.transform.position = new Vector3(-2, 0, 0);
        player.AddComponent<SpriteRenderer>();
        Player p = player.AddComponent<Player>();
        set(p, "holdAnchor", child("holdAnchor", player));
        set(p, "creaturePrefab", creature);
        // The probe sits at the player's origin and moves with it. Its scripts get OnTriggerEnter
        // whenever its box starts to overlap a tile's.
        GameObject probe = child("probe", player);
        probe.AddComponent<Collider>().size = new Vector3(0.2f, 0.2f, 1);
        set(probe.AddComponent<Probe>(), "p", p);
    }

    private static GraphicSet art(string name, params string[] names)
    {
        return new GraphicSet { name = name, Graphics = sprites(names) };
    }

    /// <summary>Blank placeholder sprites, known by name only.</summary>
    private static List<Sprite> sprites(params string[] names)
    {
        return names.Select(s => new Sprite { name = s }).ToList();
    }

    private static GameObject child(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        // SetParent keeps the world position, so the child is then moved to its parent's origin.
        go.transform.localPosition = new Vector3(0, 0, 0);
        return go;
    }

    /// <summary>Sets a serialized field, private ones included, as Unity's scene loader does.</summary>
    private static void set(object target, string field, object value)
    {
        // A field name that does not exist makes GetField return null, and this line then throws
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
