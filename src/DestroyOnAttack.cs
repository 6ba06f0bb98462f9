/*
 * An attack effect entering the trigger makes the object passable and half-faded for
 * secondsToAppear seconds, then it turns solid and fully visible again.
 */
using UnityEngine;

public class DestroyOnAttack : MonoBehaviour
{
    [SerializeField]
    private float secondsToAppear=2;

    private Collider2D col;
    private SpriteRenderer sprite;
    private Color originalColor;
    private float secondsInvisible;

    private void Awake()
    {
        col = GetComponent<Collider2D>();
        sprite = GetComponentInChildren<SpriteRenderer>();
        originalColor = sprite.color;

        // Starting the counter at the limit makes the object begin solid and visible.
        secondsInvisible = secondsToAppear;
    }

    private void Update()
    {
        if (secondsInvisible < secondsToAppear)
        {
            secondsInvisible += Time.deltaTime;
            // As a trigger the collider lets things pass through but still reports
            // OnTriggerEnter2D, so a later attack restarts the timer.
            col.isTrigger = true;
            // Mixes color and alpha halfway toward clear, so an opaque sprite drops to alpha 0.5.
            sprite.color = Color.Lerp(originalColor, Color.clear, 0.5f);
        }
        else
        {
            col.isTrigger = false;
            sprite.color = originalColor;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Attack Effect"))
        {
            secondsInvisible = 0;
        }
    }
}
