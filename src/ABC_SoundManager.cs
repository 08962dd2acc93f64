/*
 * Plays background music and sound effects through separate AudioSources, loading a clip by its
 * index in the BG or SFX array before each Play. The spin source takes clips from the same SFX
 * array, so a spin sound can overlap another effect.
 */
using UnityEngine;

public class ABC_SoundManager : MonoBehaviour
{

    public static ABC_SoundManager Inst;

    [SerializeField]
    public AudioClip[] BG;
    [SerializeField]
    private AudioClip[] SFX;

    [SerializeField]
    public AudioSource BGAudio;
    [SerializeField]
    public AudioSource SFXAudio;
    [SerializeField]
    public AudioSource SFXAdio_spin;

    private bool isStopBg = false;


    void Awake()
    {

        // Only the first instance to wake becomes Inst; later ones do not replace it.
        if (Inst == null)
        {
            Inst = this;
        }

    }

    public void PlayBG(int clipID)
    {
        BGAudio.clip = BG[clipID];
        BGAudio.Play();
    }

    internal void StopBG()
    {
        BGAudio.Stop();
    }
    internal void StopSFX()
    {
        this.SFXAudio.Stop();
        this.SFXAdio_spin.Stop();
    }

    internal void PlaySFX(int clipID)
    {
        SFXAudio.clip = SFX[clipID];
        SFXAudio.Play();
    }

    internal void PlaySFX_SPIN(int clipID)
    {
        SFXAdio_spin.clip = SFX[clipID];
        SFXAdio_spin.Play();
    }

    internal void MuteUnmuteAudio(bool tag)
    {
        BGAudio.mute = tag;
        SFXAudio.mute = tag;
    }
}
