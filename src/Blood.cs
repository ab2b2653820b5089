/*
 * Spawns a floating damage number as a child of this object, choosing the right-side or left-side
 * prefab, and writes the amount into its BloodText label.
 */
using UnityEngine;

public class Blood : MonoBehaviour
{
    public GameObject bloodleft;
    public GameObject bloodRight;
    BloodText left;
    BloodText right;
    public void SetBlood(int count,bool isRight)
    {
        if (isRight)
        {
            var number = Instantiate(bloodRight, transform).GetComponent<BloodText>();
            // A prefab without a BloodText component is still spawned, but its number is left
            // unset.
            if (number != null)
            {
                number.text.text = count.ToString();
            }
        }
        else
        {
            var number = Instantiate(bloodleft, transform).GetComponent<BloodText>();
            if (number != null)
            {
                number.text.text = count.ToString();
            }
        }
    }
}
