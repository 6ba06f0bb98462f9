/*
 * Whenever the audio source is not playing, this picks the track and node list prefab for
 * References.stage. It spawns the list under this object's parent and starts the track, so each
 * list runs alongside its music. A new pair follows when the track ends, which lets stage changes
 * take effect only between tracks.
 */
using UnityEngine;

public class NodeListSpawner : MonoBehaviour
{
    private GameObject nodeListPrefab;
    private AudioSource audioSource;

    public GameObject jumpList;
    public AudioClip jumpAudio;
    public GameObject dashList;
    public AudioClip dashAudio;
    public GameObject dashText;
    public GameObject destroyList;
    public AudioClip destroyAudio;
    public GameObject destroyText;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    private void Update()
    {
        // Also true on the first frame, which starts the first track.
        if (!audioSource.isPlaying)
        {
            switch (References.stage)
            {
                case 0:
                    audioSource.clip = jumpAudio;
                    nodeListPrefab = jumpList;
                    break;
                case 1:
                    audioSource.clip = dashAudio;
                    nodeListPrefab = dashList;

                    // The stage texts are optional.
                    if (dashText != null)
                    {
                        dashText.SetActive(true);
                    }
                    break;
                case 2:
                    audioSource.clip = destroyAudio;
                    nodeListPrefab = destroyList;
                    
                    if(destroyText != null)
                    {
                        destroyText.SetActive(true);
                    }
                    break;
            }

            // For a stage outside 0 to 2, the switch changes nothing, so the previous prefab and
            // clip are used again.
            Instantiate(nodeListPrefab, transform.parent);
            audioSource.Play();
        }
    }
}
