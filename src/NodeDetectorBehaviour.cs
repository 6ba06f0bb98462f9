/*
 * Tracks how many jump, dash or attack nodes overlap this detector through the player's counters,
 * and destroys each object as it leaves.
 */
using UnityEngine;

public class NodeDetectorBehaviour : MonoBehaviour
{
    public GameObject nodeListPrefab;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Node Jump"))
        {
            // These are counters, not flags, so overlapping nodes of one kind keep the action
            // available until the last one leaves.
            References.player.canJump++;
        }

        if (collision.CompareTag("Node Dash"))
        {
            References.player.canDash++;
        }

        if (collision.CompareTag("Node Attack"))
        {
            References.player.canAttack++;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Node Jump"))
        {
            References.player.canJump--;
        }

        if (collision.CompareTag("Node Dash"))
        {
            References.player.canDash--;
        }

        if (collision.CompareTag("Node Attack"))
        {
            References.player.canAttack--;
        }

        // Runs for every object leaving the trigger, whatever its tag.
        Destroy(collision.gameObject);
    }
}
