/*
 * On click, plays the animator state, shows the effect object and hides it again after a delay of
 * 5, starts the particles and calls Sound.PlayWithoutEnd. When playParticleImmediately is set,
 * Update restarts the particle system whenever it stops.
 */
using Assets.Tools.Script.Caller;
using UnityEngine;

public class ClickPlayAnim : FGUIInput
{
    public Animator anim;
    public string StateName;
    public ParticleSystem particle;
    public GameObject effect;

    public PlayEffectSound Sound;

    public bool playParticleImmediately;

    void Start()
    {
        if (anim == null) anim = GetComponent<Animator>();
    }

    public void Play()
    {
        if (anim)
        {
            anim.Play(StateName);
        }
        if (effect)
        {
            effect.SetActive(true);
            DelayCall.Call(() =>
            {
                // The effect may be destroyed before the delay ends; Unity's overloaded null check
                // then skips it.
                if (effect)
                {
                    effect.SetActive(false);
                }
            }, 5);
        }

        if (particle)
        {
            particle.Play();
        }

        if (Sound)
        {
            Sound.PlayWithoutEnd();
        }
    }

    void OnClick()
    {
        Play();
    }

    public void Update()
    {
        if (playParticleImmediately)
        {
            // Restarts the particles on the first frame they are not playing, so they run
            // continuously.
            if (particle && particle.isPlaying == false)
            {
                particle.Play();
            }
        }
        
    }
}
