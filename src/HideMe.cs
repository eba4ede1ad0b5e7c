/*
 * Deactivates its GameObject at start and, when asked, after a delay: a coroutine waits, then sets
 * a flag for Update to deactivate it.
 */
using System.Collections;
using UnityEngine;

public class HideMe : MonoBehaviour
{
    private bool hideMe;

    private void Start()
    {
        gameObject.SetActive(false);
    }

    private void Update()
    {
        if (hideMe)
        {
            // Cleared so that reactivating the object does not hide it again.
            hideMe = false;
            gameObject.SetActive(false);
        }
    }

    public void HideMySelf(float time)
    {
        StartCoroutine(HideMeAfterTime(time));
    }

    private IEnumerator HideMeAfterTime(float time)
    {
        yield return new WaitForSeconds(time);
        hideMe = true;
    }
}
