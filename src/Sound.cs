/*
 * Plays one-shot clips on its object's AudioSource, which Awake fetches while storing the
 * instance. Each enum value is the index into its clip array, so Default and Hit both use element
 * 0.
 */
using UnityEngine;

public class Sound : MonoBehaviour {
    public enum Button { Default }
    public enum Others { Hit }

    public AudioClip[] buttonClips, otherClips;

    public static Sound instance;
    private AudioSource audioSource;

    void Awake() {
        instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayButton(Button type) {
        audioSource.PlayOneShot(buttonClips[(int)type]);
    }

    public void Play(Others type, float volume) {
        audioSource.PlayOneShot(otherClips[(int)type], volume);
    }
}
