/*
 * Activates the assigned dummyItem object whenever something calls EnableDummy.
 */
using UnityEngine;

public class ActivateDummy : MonoBehaviour
{
    public GameObject dummyItem;

    void Update()
    {

    }

    public void EnableDummy()
    {
        dummyItem.SetActive(true);
    }
}
