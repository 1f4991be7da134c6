/*
 * Runs one ground tile. It spawns a creature slot and one sprite object per status layer, then
 * ticks each layer's level up by its growth. If the slot's creature eats that layer, it takes up
 * to its eat rate of the level as food. Levels map to sprite frames in updateGraphics. Player
 * exchanges creatures through swapCreature, and setHighlight tints every renderer on the tile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mime;
using UnityEngine;
using UnityEngine.UIElements;


/// <summary>
/// be sure to attach colider to object on layer above assigned to ground
/// </summary>
public class Tile : MonoBehaviour
{
    [Header("Coordinates on the world line")]
    public int coord;

    [Header("Prefabs")]
    public GameObject SpriteObject; 
    public GameObject CreatureObject;
    
    [Header("Selffabs")]
    public GameObject SpriteAnchor;
    public GameObject Ground;
    
    
    /// <summary>
    /// The creature object currently placed on this tile, which swaps replace.
    /// </summary>
    private GameObject creatureSlot ;
    private GameObject previousCreature;
    private float      elapsedTime;
    
    [Header("Inital settings")]
    [Tooltip("If left undefiend the state will start at level 0.0")]
    [SerializeField] List<startState> initialConditions = new List<startState>();
    public string initialCreature = string.Empty;

    /// <summary>
    /// Per-layer state keyed by status name, filled in tileSetup.
    /// </summary>
    private Dictionary<string, localStat> content = new Dictionary<string, localStat>();

    class localStat
    {
        public string name;
        public double       level;
        public GameObject   graphic;
        /// <summary>
        /// Set to the number of sprites for the layer. Levels are capped at max + 0.9.
        /// </summary>
        public double       max = 1;
    }
    
    void Start()
    {
        tileSetup();
    }

    private void tileSetup()
    {
       creatureSlot = Instantiate(CreatureObject,SpriteAnchor.transform);
       creatureSlot.GetComponent<SpriteRenderer>().sprite = null;
       // An empty name leaves the slot unspawned. Any other name must be a creature key.
       if (initialCreature != string.Empty)
       {
           creatureSlot.GetComponent<Creature>().spawned(initialCreature);
       }
        foreach (string layer in setting.statusNames)
        {
            localStat ls = new localStat();
            ls.name  = layer;
            ls.level = 0;
            ls.max   = setting.graphics[layer].Count;
            // Without an anchor or sprite prefab the layer's graphic stays null.
            if (SpriteAnchor == null || SpriteObject == null)
            {
                Debug.LogError("NO SPRITE ANCHOR!");
            }
            else
            {
                ls.graphic  = Instantiate(SpriteObject,SpriteAnchor.transform);
                ls.graphic.GetComponent<SpriteRenderer>().sprite = null;
                // Draw order comes from the environmental entry with the same name.
                ls.graphic.GetComponent<SpriteRenderer>().sortingOrder = setting.enviroment[layer].layer;
            }
            content.Add(layer, ls);
        }

        // Initial conditions override the zero levels. A name that is not a status layer makes the
        // dictionary lookup throw.
        for (int i = 0; i < initialConditions.Count; i++)
        {
            content[initialConditions[i].name].level = initialConditions[i].level;
        }
        updateGraphics();
    }

    private void updateGraphics()
    {
        foreach (string layer in setting.statusNames)
        {
            localStat cur = content[layer];
            // The cast truncates. Levels 0 to 0.99 give -1, which means no sprite, and level 2.5
            // gives index 1, the second sprite.
            int       sub = (int)cur.level-1;
            // Clamps to the last sprite. With the max + 0.9 cap, 3 sprites allow level 3.9, which
            // gives index 2.
            if (sub >= setting.graphics[layer].Count)
            {
                sub = setting.graphics[layer].Count - 1;
            }

            if (sub < 0)
            {
                cur.graphic.GetComponent<SpriteRenderer>().sprite = null;
            }
            else
            {
                cur.graphic.GetComponent<SpriteRenderer>().sprite = setting.graphics[layer][sub];
                cur.graphic.transform.position                    = SpriteAnchor.transform.position;
            }
        }
    }

    /// <summary>
    /// Passing true subtracts the highlight colour and passing false adds it back, componentwise.
    /// The original colours return only if calls alternate.
    /// </summary>
    public void setHighlight(bool b)
    {
        if (!b)
        {
            foreach (string layer in setting.statusNames)
            {
                content[layer].graphic.GetComponent<SpriteRenderer>().color += setting.playerSetting.highlight;
            }
            if (creatureSlot != null)
            {
                creatureSlot.GetComponent<SpriteRenderer>().color += setting.playerSetting.highlight;
            }
            Ground.GetComponent<SpriteRenderer>().color   += setting.playerSetting.highlight;
        }
        else
        {
            foreach (string layer in setting.statusNames)
            {
                content[layer].graphic.GetComponent<SpriteRenderer>().color -= setting.playerSetting.highlight;
            }
            if (creatureSlot != null)
            {
                creatureSlot.GetComponent<SpriteRenderer>().color -= setting.playerSetting.highlight;
            }

            Ground.GetComponent<SpriteRenderer>().color -= setting.playerSetting.highlight;
        }
    }

    /// <summary>
    /// Puts the player's object in the slot, re-parents it under the anchor and centres it, then
    /// returns the old slot object. Visibility is left to the caller.
    /// </summary>
    public GameObject swapCreature(GameObject fromPlayer)
    {
        previousCreature = creatureSlot;
        creatureSlot = fromPlayer;
        creatureSlot.transform.SetParent(SpriteAnchor.transform);
        creatureSlot.GetComponent<Creature>().centerOnParrent();
        return previousCreature;
    }
    
    void Update()
    {
        elapsedTime += Time.deltaTime;

        // Per tick, each layer grows, is capped, and is then eaten by a matching creature before
        // the graphics refresh.
        if (elapsedTime >= setting.tickrate)
        {
            foreach (string layer in setting.statusNames)
            {
                content[layer].level += setting.enviroment[layer].growth;
                if (content[layer].level > content[layer].max + 0.9)
                {
                    content[layer].level = content[layer].max + 0.9;
                }
                // The "null" check keeps getFoodSorce from looking up a missing type.
                if (creatureSlot.GetComponent<Creature>().type != "null")
                {
                    if (creatureSlot.GetComponent<Creature>().getFoodSorce() == layer)
                    {
                        double eat = creatureSlot.GetComponent<Creature>().getEatRate();
                        // The creature eats at most what is there. For example, level 0.4 with
                        // eatRate 1 feeds 0.4 and leaves 0.
                        if (eat > content[layer].level)
                        {
                            creatureSlot.GetComponent<Creature>().feed(content[layer].level);
                            content[layer].level = 0;
                        }
                        else
                        {
                            creatureSlot.GetComponent<Creature>().feed(eat);
                            content[layer].level -= eat;
                        }

                    }
                }
                       
            }
            updateGraphics();
            elapsedTime = 0f;
        }
    }
}
