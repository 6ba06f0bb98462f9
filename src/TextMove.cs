/*
 * On one beat the UI element shifts up by moveAmmount, and on the next it shifts back down, so it
 * bobs between two positions.
 */
using UnityEngine;

public class TextMove : MonoBehaviour
{
    [SerializeField]
    private float moveAmmount=5;

    private RectTransform rect;
    private float beatsPerSecond;
    private float timeSinceLastBeat;
    private bool moveUp=true;

    private void Awake()
    {
        rect = GetComponent<RectTransform>();
        beatsPerSecond = References.bpm / 60f;
    }

    private void Update()
    {
        // 1 / beatsPerSecond is one beat, 0.5 s at 120 bpm.
        if (timeSinceLastBeat > 1f/beatsPerSecond)
        {
            if (moveUp)
            {
                // Moves are relative, so they alternate around the starting position as long as
                // nothing else moves the element.
                rect.position += Vector3.up * moveAmmount;
                moveUp = false;
            }
            else
            {
                rect.position -= Vector3.up * moveAmmount;
                moveUp = true;
            }

            timeSinceLastBeat = 0;
        }

        timeSinceLastBeat += Time.deltaTime;
    }
}
