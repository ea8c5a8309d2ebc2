/*
 * A store item asset that holds an icon, a name, mining and tap rates, and a base cost.
 */
using UnityEngine;
using UnityEngine.UI;
[CreateAssetMenu(fileName = "New Item", menuName = "Inventroy/Object")]
public class Objects : ScriptableObject
{
    public Sprite objectIcon;
    public string objectName = "Object name";
    public float aRate;
    public float aTapRate;
    public float aCost;

    public float getCostAt(int amountOwned)
    {
        // The cost grows by a factor of e for each unit owned. For example, a cost of 10 with 2
        // owned gives about 73.89, and 0 owned gives the base cost.
        return aCost * Mathf.Exp(amountOwned);
    }
}
