/*
 * On every beat the object swings between tilts of moveAmmount and -moveAmmount degrees about z,
 * starting with the positive tilt.
 */
using UnityEngine;

public class RotateToBeat : MonoBehaviour
{
    [SerializeField]
    private float moveAmmount = 5;

    private float beatsPerSecond;
    private float timeSinceLastBeat;
    private bool moveUp = true;

    private void Awake()
    {
        beatsPerSecond = References.bpm / 60f;
    }

    private void Update()
    {
        // The interval is one beat: 0.5 s at 120 bpm.
        if (timeSinceLastBeat > 1f / beatsPerSecond)
        {
            if (moveUp)
            {
                // This sets an absolute rotation rather than adding to the current one, so the
                // tilt never builds up.
                transform.rotation = Quaternion.Euler(0, 0, moveAmmount);
                moveUp = false;
            } else
            {
                transform.rotation = Quaternion.Euler(0, 0, -moveAmmount);
                moveUp = true;
            }

            timeSinceLastBeat = 0;
        }

        // Time is added after the check, so the first swing waits one full beat. The reset to zero
        // measures the next beat from this frame.
        timeSinceLastBeat += Time.deltaTime;
    }
}
