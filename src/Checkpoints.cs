using UnityEngine;

/// <summary>
/// Tracks the last checkpoint touched and moves the player back to it after a fall.
/// </summary>
public class Checkpoints : MonoBehaviour
{
    private GameObject lastCheckpoint;

    private void FixedUpdate()
    {
        // Only the position is reset. The rigidbody keeps its velocity.
        if (transform.position.y < -100)
        {
            transform.position = lastCheckpoint.transform.position;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Checkpoint"))
        {
            lastCheckpoint = collision.gameObject;
        }
    }
}
