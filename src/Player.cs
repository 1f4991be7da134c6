/*
 * Moves the player sideways with A and D. On Space it swaps the carried creature with the creature
 * in the active tile's slot, then picks the player sprite from whether it is walking and what the
 * held creature eats. Probe sets the active tile through setActiveTile.
 */
using UnityEngine;

public class Player : MonoBehaviour

{
    private Tile       active;
    private GameObject holding;
    [SerializeField] private GameObject holdAnchor;
    [SerializeField] private GameObject creaturePrefab;
    /// <summary>
    /// Starts with an empty creature instance (type "null", no sprite), so the first swap puts an
    /// empty slot into the tile.
    /// </summary>
    void Start()
    {
        holding = Instantiate(creaturePrefab,holdAnchor.transform);
        holding.GetComponent<SpriteRenderer>().sprite = null;
    }

    /// <summary>
    /// Translate is not scaled by deltaTime, so speed is a distance per frame.
    /// </summary>
    void Update()
    {
        bool walking = false;
        if (Input.GetKey(KeyCode.A))
        {
            transform.Translate(new Vector3(-setting.playerSetting.speed, 0, 0));
            GetComponent<SpriteRenderer>().flipX = true;
            walking = true;
        }

        // With both keys held the moves cancel, and flipX ends false.
        if (Input.GetKey(KeyCode.D))
        {
            transform.Translate(new Vector3( setting.playerSetting.speed, 0, 0));
            GetComponent<SpriteRenderer>().flipX = false;
            walking = true;
        }

        if (active != null)
        {
            if (holdAnchor != null)
            {
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    // Restores the outgoing creature's sprite before the tile takes it, since held
                    // creatures are kept hidden.
                    holding.GetComponent<Creature>().hide(false);
                    holding = active.swapCreature(holding);
                    // The creature returned from the tile is re-parented to the hold anchor,
                    // centred on it, then hidden while carried.
                    holding.transform.SetParent(holdAnchor.transform);
                    holding.GetComponent<Creature>().centerOnParrent();
                    holding.GetComponent<Creature>().hide(true);
                }
            }
        }
        // A held creature selects the sprite key from its foodSource plus "Run" or "Hold". For
        // example, "grass" needs the keys "grassRun" and "grassHold".
        if (holding.GetComponent<Creature>().type != "null")
            {
                if (walking)
                {
                    GetComponent<SpriteRenderer>().sprite =
                        setting.graphics[holding.GetComponent<Creature>().getFoodSorce() + "Run"][0];
                }
                else
                {
                    GetComponent<SpriteRenderer>().sprite =
                        setting.graphics[holding.GetComponent<Creature>().getFoodSorce() + "Hold"][0];
                }
            }
            else
            {
                if (walking)
                {
                    GetComponent<SpriteRenderer>().sprite = setting.graphics["run"][0];
 
                }
                else
                {
                    GetComponent<SpriteRenderer>().sprite = setting.graphics["idle"][0];
                }
            }
    }

    /// <summary>
    /// The highlight is applied only when the tile changes, which keeps each tile's add and
    /// subtract colour calls paired.
    /// </summary>
    public void setActiveTile(Tile t)
    {
        if (t != active)
        {
            if (active != null)
            {
                active.setHighlight(false);
            }
            active = t;
            active.setHighlight(true);
        }
    }
}
