/*
 * When the player touches it, it sets References.stage to nextStage and removes itself. A
 * nextStage above 2 loads build scene 2 instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ProgressPointBehaviour : MonoBehaviour
{
    [SerializeField]
    private int nextStage ;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            if(nextStage <= 2)
            {
                // NodeListSpawner reads this when its current track ends.
                References.stage = nextStage;

                Destroy(gameObject);
            }
            else
            {
                SceneManager.LoadScene(2);
            }
        }
    }
}
