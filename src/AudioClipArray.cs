/*
 * Returns one clip chosen at random; integer Random.Range excludes the upper bound, so the index
 * stays in range.
 */
using UnityEngine;

public class AudioClipArray : MonoBehaviour {

    public AudioClip ChooseClip(AudioClip[] clips) {

        return clips[Random.Range(0, clips.Length)];
    }
}
