/*
 * Plays looping background music and overlapping effect sounds on AudioSource components it adds
 * to its own object. Volume reads and writes the two levels stored in
 * UserAccount.Instance.account, saves the account after each change and applies the new level to
 * the sources at once. Awake must run before any play, mute or volume change, since it creates
 * both the Volume object and the music source.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the background music and the effect sounds at the volumes kept in the user's account.
/// </summary>
public class AudioControler : MonoBehaviour
{
    public class Volume
    {
        /// <summary>
        /// The owning controller, whose sources a volume change updates.
        /// </summary>
        AudioControler controler;

        public Volume(AudioControler controler)
        {
            this.controler = controler;
        }

        /// <summary>
        /// Reads go straight to the account, so PlayBGM uses whatever level was last saved.
        /// </summary>
        public float backgroundSound
        {
            get { return UserAccount.Instance.account.Volume_BGM; }
            set
            {
                // The account is written and saved before the source changes, so the stored level
                // holds even if the music source is missing.
                UserAccount.Instance.account.Volume_BGM = value;
                UserAccount.Instance.Save();
                controler.music.volume = value;
            }
        }

        public float effectSound
        {
            get { return UserAccount.Instance.account.Volume_Effect; }
            set
            {
                UserAccount.Instance.account.Volume_Effect = value;
                UserAccount.Instance.Save();
                // Every effect source, busy or idle, takes the new level; PlayEffectSound sets it
                // again on each play.
                foreach (AudioSource source in controler.effects)
                {
                    source.volume = value;
                }
            }
        }
    }

    public Volume GameVolume;

    /// <summary>
    /// Created in Awake and kept apart from the effect sources, so music never gets reused for an
    /// effect.
    /// </summary>
    AudioSource music;
    List<AudioSource> effects = new List<AudioSource>();

    public void Awake()
    {
        GameVolume = new Volume(this);
        // Added before any effect source, so it is the first AudioSource on the object.
        music = gameObject.AddComponent<AudioSource>();
        music.loop = true;
    }

    public void MuteBGM(bool mute)
    {
        music.mute = mute;
    }

    public void PlayBGM(AudioClip clip)
    {
        music.clip = clip;
        music.volume = GameVolume.backgroundSound;
        music.Play();
    }

    /// <summary>
    /// Each effect plays on an idle effect source, so effects can overlap; a new source is added
    /// when all are busy.
    /// </summary>
    public void PlayEffectSound(AudioClip clip)
    {
        AudioSource source = effects.Find(e => !e.isPlaying);
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
            effects.Add(source);
        }
        source.clip = clip;
        source.volume = GameVolume.effectSound;
        source.Play();
    }

    /// <summary>
    /// Stops every effect source holding this clip, so all overlapping plays of it end; the sources
    /// stay in the list for reuse.
    /// </summary>
    public void StopEffectSound(AudioClip clip)
    {
        foreach (AudioSource source in effects)
        {
            if (source.clip == clip)
            {
                source.Stop();
            }
        }
    }
}
