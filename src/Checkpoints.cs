using UnityEngine;

/// <summary>
/// Tracks the last checkpoint touched and moves the player back to it, or to its start, after a fall.
/// </summary>
public class Checkpoints : MonoBehaviour
{
    private GameObject lastCheckpoint;
    private Vector3 startPosition;

    private void Start()
    {
        startPosition = transform.position;
    }

    private void FixedUpdate()
    {
        // Only the position is reset. The rigidbody keeps its velocity.
        if (transform.position.y < -100)
        {
            transform.position = lastCheckpoint ? lastCheckpoint.transform.position : startPosition;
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
