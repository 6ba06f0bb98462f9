/*
 * Each physics step places this object partway from the player toward the world origin. At 0.5 a
 * player at (10,4,0) puts it at (5,2,0).
 */
using UnityEngine;

public class BackgroundBehaviour : MonoBehaviour
{
    [Range(0, 1)]
    [SerializeField]
    private float paralaxMultiplier = 0.5f;

    private GameObject player;

    private void Start()
    {
        player = References.player.gameObject;
    }

    private void FixedUpdate()
    {
        var playerPosition = player.transform.position;
        transform.position = Vector3.Lerp(playerPosition,Vector3.zero, paralaxMultiplier);
    }
}
