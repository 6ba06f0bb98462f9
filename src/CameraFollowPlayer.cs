/*
 * Each physics step moves the camera a fixed fraction of the remaining distance toward the player.
 */
using UnityEngine;

public class CameraFollowPlayer : MonoBehaviour
{
    [Range(0, 1)]
    [SerializeField]
    private float cameraSpeed = 0.5f;

    private GameObject player;

    private void Start()
    {
        player = References.player.gameObject;
    }

    private void FixedUpdate()
    {
        var playerPosition=player.transform.position;
        var newPosition = Vector3.Lerp(transform.position,playerPosition, cameraSpeed);
        // Keeps the camera's own z, so only x and y follow the player.
        newPosition.z = transform.position.z;
        transform.position = newPosition;
    }
}
