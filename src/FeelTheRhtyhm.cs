/*
 * Stays for secondsActive seconds, then activates the optional nextText and destroys its own
 * GameObject, so texts can be chained.
 */
using UnityEngine;

public class FeelTheRhtyhm : MonoBehaviour
{
    [SerializeField]
    private float secondsActive = 3;

    public GameObject nextText;

    private float secondsAlreadyActive;

    private void Update()
    {
        if (secondsAlreadyActive >= secondsActive)
        {
            // The last text in a chain has no nextText.
            if (nextText != null)
            {
                nextText.SetActive(true);
            }

            Destroy(gameObject);
        }
        else
        {
            secondsAlreadyActive += Time.deltaTime;
        }
    }
}
