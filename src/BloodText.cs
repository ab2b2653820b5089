/*
 * Holds the label of one damage number and removes that number's whole object when AnimeDone is
 * called.
 */
using TMPro;
using UnityEngine;

public class BloodText : MonoBehaviour
{
    public TMP_Text text;
    public void AnimeDone()
    {
        Destroy(gameObject);
    }
}
