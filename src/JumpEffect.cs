/*
 * Over effectSeconds the effect grows from scale 1 to maxSize and fades from opaque to
 * transparent, then destroys itself.
 */
using UnityEngine;

public class JumpEffect : MonoBehaviour
{
    [SerializeField]
    private float effectSeconds=1;
    [SerializeField]
    private float maxSize=1;

    private float secondsSinceSpawn;
    private SpriteRenderer spriteRenderer;

    private void Awake()
    {
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }

    private void Update()
    {
        secondsSinceSpawn += Time.deltaTime;

        // Lerp clamps t to 0..1. With effectSeconds 1 and maxSize 2, half a second gives scale 1.5
        // and alpha 0.5.
        float size = Mathf.Lerp(1,maxSize,secondsSinceSpawn/effectSeconds);
        transform.localScale = Vector3.one * size;

        float alpha = Mathf.Lerp(1,0,secondsSinceSpawn / effectSeconds);
        // Only alpha is replaced, and the sprite's current RGB is kept.
        spriteRenderer.color = new Color(spriteRenderer.color.r,spriteRenderer.color.g,spriteRenderer.color.b,alpha);

        if(secondsSinceSpawn>= effectSeconds)
        {
            Destroy(gameObject);
        }
    }
}
