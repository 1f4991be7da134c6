/*
 * Acts as a trigger sensor: entering a collider tagged "Tile" makes that Tile the player's active
 * tile.
 */
using UnityEngine;

public class Probe: MonoBehaviour

{
    [SerializeField] private Player p;

    private GameObject contact;
    void OnTriggerEnter(Collider other)
    {
        contact = other.gameObject;
        if (other.tag == "Tile")
        {
            p.setActiveTile(contact.GetComponent<Tile>());
        }
    }
}
