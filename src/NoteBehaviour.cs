/*
 * Slides the UI element right by beatsPerSecond units each second, and destroys it once it has no
 * children left.
 */
using UnityEngine;

public class NoteBehaviour : MonoBehaviour
{
    public GameObject nodeListPrefab;
    private float beatsPerSecond;
    private RectTransform rectTransform;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    private void Start()
    {
        beatsPerSecond = References.bpm / 60f;
    }

    private void Update()
    {
        // At 120 bpm that is 2 anchored units per second.
        rectTransform.anchoredPosition += new Vector2(beatsPerSecond * Time.deltaTime, 0);

        // Once every child has been destroyed, the empty container removes itself.
        if(transform.childCount == 0)
        {
            Destroy(gameObject);
        }
    }
}
