/*
 * On every beat, timed from the shared bpm, the sprite's color becomes its original color with
 * each channel shifted by a random amount.
 */
using UnityEngine;

public class ChangeColorToBeat : MonoBehaviour
{
    [SerializeField]
    private float moveAmmount=5;

    private float beatsPerSecond;
    private SpriteRenderer sprite;
    private Color originalColor;
    private float timeSinceLastBeat;

    private void Awake()
    {
        // bpm / 60 gives beats per second: 120 bpm is 2.
        beatsPerSecond = References.bpm / 60f;

        sprite = GetComponent<SpriteRenderer>();
        originalColor = sprite.color;
    }

    private void Update() 
    {
        // The interval is one beat: 0.5 s at 120 bpm.
        if (timeSinceLastBeat > 1f / beatsPerSecond)
        {
            // Offsets start from the original color, not the previous one, so colors do not drift.
            // The three-argument Color constructor sets alpha back to 1.
            sprite.color = 
                new Color(originalColor.r + Random.Range(-moveAmmount,moveAmmount), originalColor.g + Random.Range(-moveAmmount, moveAmmount), originalColor.b + Random.Range(-moveAmmount, moveAmmount));

            timeSinceLastBeat = 0;
        }

        timeSinceLastBeat += Time.deltaTime;
    }
}
