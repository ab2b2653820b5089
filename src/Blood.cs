using UnityEngine;

public class Blood : MonoBehaviour
{
    public GameObject bloodleft;
    public GameObject bloodRight;
    BloodText left;
    BloodText right;
    /// <summary>
    /// Spawns a floating damage number as a child of this object. isRight picks the prefab, and
    /// count is shown unchanged.
    /// </summary>
    public void SetBlood(int count,bool isRight)
    {
        if (isRight)
        {
            GameObject AA = Instantiate(bloodRight, transform);

            var aa = AA.GetComponent<BloodText>();
            if (aa != null)
            {
                aa.text.text = count.ToString();
            }
        }
        else
        {
            GameObject AA = Instantiate<GameObject>(bloodleft, transform);
            var aa = AA.GetComponent<BloodText>();
            if (aa != null)
            {
                aa.text.text = count.ToString();
            }
        }
    }
}
