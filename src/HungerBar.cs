/*
 * Shows or hides the bar's own game object, and shows the level by scaling a child object
 * uniformly by a fraction from 0 to 1.
 */
using UnityEngine;

public class HungerBar : MonoBehaviour
{
    [SerializeField] private GameObject hunger;


    public void setVisible(bool set)
    {
        this.gameObject.SetActive(set);
    }

    public void setLevel(float percent)
    {
        hunger.transform.localScale = new Vector3(percent, percent, percent);
    }
}
