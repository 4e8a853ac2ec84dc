/* Stands in for NGUITools: adding children, activation, and sounds (played on an AudioSource beside the
   scene's AudioListener; the stand-in makes no sound). */
using UnityEngine;

/// <summary>
/// Copies prefabs, toggles objects, plays sounds.
/// </summary>
public static class NGUITools
{
    public static AudioSource PlaySound(AudioClip clip)
    {
        foreach (GameObject go in Engine._objects.ToArray())
        {
            AudioListener listener = go.GetComponent<AudioListener>();
            if (clip != null && listener != null && listener.isActiveAndEnabled)
            {
                AudioSource source = go.GetComponent<AudioSource>();
                if (source == null)
                {
                    source = go.AddComponent<AudioSource>();
                }
                source.clip = clip;
                // NGUI plays the clip with PlayOneShot; this stub sets the clip and calls Play,
                // which cuts off a sound still playing.
                source.Play();
                return source;
            }
        }
        return null;
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}
