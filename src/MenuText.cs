/*
 * Any key press hides this text and shows nextText, or loads build scene 1 when nextText is unset.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuText : MonoBehaviour
{
    public GameObject nextText;

    private void Update()
    {
        if (Input.anyKeyDown)
        {
            if(nextText != null)
            {
                nextText.SetActive(true);
                gameObject.SetActive(false);
            } else
            {
                SceneManager.LoadScene(1);
            }

        }
    }
}
