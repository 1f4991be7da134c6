/*
 * Holds one creature slot. spawned gives it a type name, and it then reads its sprite and stats
 * from the static setting tables. Each tick it loses nutrition at its metabolism rate, shows a
 * hunger bar while nutrition is below 100, and resets itself to the "null" type once nutrition
 * reaches zero. Tile feeds it, and Player moves it between the player's hold anchor and tile
 * slots.
 */
using UnityEngine;

public class Creature : MonoBehaviour
{
    [SerializeField] private HungerBar hungerBar;
    public string type = "null";
    private float elapsedTime;
    private bool active = false;
    private double nutrition = 100;
    /// <summary>
    /// Activates the slot as creature type name. The name must be a key in both setting.graphics
    /// and setting.creatures. The object is snapped to its parent's position.
    /// </summary>
    public void spawned(string name)
    {
        active = true;
        type         = name;
        GetComponent<SpriteRenderer>().sprite = setting.graphics[type][0];
        nutrition                             = setting.creatures[type].initalNutrition;
        transform.position = transform.parent.transform.position;
    }

    private void Update()
    {
        elapsedTime += Time.deltaTime;

        // Ticks only while active, so an emptied or never-spawned slot stops losing nutrition.
        if (elapsedTime >= setting.tickrate && active)
        {
            nutrition -= setting.creatures[type].metabolism;

            // Death clears the type, sprite and bar, and sets active to false, so the check below
            // falls into the hide branch.
            if (nutrition <= 0)
            {
                type =  "null";
                active = false;
                GetComponent<SpriteRenderer>().sprite = null;
                hungerBar.setVisible(false);
            }
            // The bar scale is nutrition over 100. For example, nutrition 75 gives 0.75. At 100 or
            // more the bar is hidden.
            if (nutrition < 100 && active)
            {
                hungerBar.setVisible(true);
                hungerBar.setLevel((float) (nutrition / 100));
            }
            else
            {
                hungerBar.setVisible(false);
            }
            elapsedTime = 0f;
        } 
    }

    public void centerOnParrent()
    {
        transform.position = transform.parent.transform.position;
    }

    /// <summary>
    /// hide(true) clears the sprite. hide(false) restores the first sprite of the type, or leaves
    /// none for the "null" type.
    /// </summary>
    public void hide(bool set)
    {
        Sprite graph = null;
        if (!set)
        {
            if (type != "null")
            {
                graph = setting.graphics[type][0];
            }
        }
        
        GetComponent<SpriteRenderer>().sprite = graph;
    }
    
    public double getEatRate()
    {
        return setting.creatures[type].eatRate;
    }
    public string getFoodSorce()
    {
        return setting.creatures[type].foodSource;
    }

    /// <summary>
    /// Adds amount scaled by the type's foodNutrition, with no cap. For example, amount 0.5 with
    /// foodNutrition 20 adds 10.
    /// </summary>
    public void feed(double amount)
    {
        nutrition += amount * setting.creatures[type].foodNutrition;
    }
}
