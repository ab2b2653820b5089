/*
 * Global sound player. Awake stores the instance in mySound so skills can call it statically. Each
 * Sound method plays a fixed index from audioClips as a one-shot on the AudioSource, some of them
 * with a volume scale.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip[] audioClips;//声音的数组

    /// <summary>
    /// This is set in Awake, so callers running in Start or later find it; a second instance
    /// replaces the first.
    /// </summary>
    public static PlaySound mySound;//静态声音
    private void Awake()
    {
        mySound = this;
        audioSource = GetComponent<AudioSource>();
    }
    void Start()
    {

    }

    void Update()
    {

    }


    public void SoundMonster()
    {
        PlayClip(3);
    }
    public void SoundFlag()
    {
        PlayClip(1);
    }
    public void SoundGun()
    {
        PlayClip(0);
    }
    public void SoundGrab()
    {
        PlayClip(2,0.2f);
    }
    public void SoundWeiba()
    {
        PlayClip(4,0.4f);
    }
    public void SoundSpell()
    {
        PlayClip(5, 0.5f);
    }
    public void SoundHit()
    {
        PlayClip(6, 0.4f);
    }
    public void SoundYuan()
    {
        PlayClip(7, 0.5f);
    }
    public void SoundStar()
    {
        PlayClip(8, 0.5f);
    }
    public void SoundDeath()
    {
        PlayClip(9, 0.4f);
    }
    void PlayClip(int index)
    {
        audioSource.PlayOneShot(audioClips[index]);
    }
    void PlayClip(int index,float value)
    {
        audioSource.PlayOneShot(audioClips[index],value);
    }
}
