/*
 * Records up to 10 seconds of 44.1 kHz audio from the default microphone into the Recorder source
 * and plays it back through the player source at a chosen pitch. StartRecord restarts the
 * microphone clip. Play copies the whole buffer into a new mono clip, plays it and ends the
 * recording, and StopRecord also ends it on disable. The two volume methods read either the
 * recording clip or the player's current output.
 */
using System.Collections.Generic;
using UnityEngine;

public class MicroPhoneInput : MonoBehaviour
{
    /// <summary>
    /// Clip length in seconds; at 44100 samples per second, the buffers hold 441000 samples.
    /// </summary>
    private const int RECORD_TIME = 10;
    public float sensitivity = 100;
    public float loudness = 0;
    public float VolumKan = 3;
    
    public List<AudioClip> hitAudio;

    private string[] micArray;

    public float hitSecound = 10;

    public AudioSource player;
    public AudioSource Recorder;
    public AudioListener listner;
    public float pitch = 1;

    /// <summary>
    /// Reused by GetAveragedVolume and sized for the whole clip, so one GetData call fills it.
    /// </summary>
    private float[] samples = new float[44100 * RECORD_TIME];
    /// <summary>
    /// 256 output samples per reading for GetPlayingVolume.
    /// </summary>
    private float[] volumeCache = new float[256];

	public void Start () 
    {
        if (player == null)
        {
            player = GlobeAudio.Instance.Player;
        }
	    if (Recorder == null)
	    {
	        Recorder = GlobeAudio.Instance.Recorder;
	    }
	}

    public bool Playing
    {
        get
        {
            return player.isPlaying;
        }
    }

    public bool Recording
    {
        get
        {
            return Recorder.isPlaying;
        }
    }

    void OnEnable()
    {
        // The device list is read on each enable; with no devices, StartRecord and StopRecord do
        // nothing.
        micArray = Microphone.devices;
    }

    public void OnDisable()
    {
        StopRecord();
    }

    public void StartRecord()
    {
        Recorder.Stop();
        if (micArray.Length == 0)
        {
            return;
        }
        Recorder.loop = false;
        // Muted so the live input is not heard. Playing the source still makes Recording report
        // true.
        Recorder.mute = true;
        // null selects the default device; the clip does not loop and lasts RECORD_TIME seconds.
        Recorder.clip = Microphone.Start(null, false, RECORD_TIME, 44100);
        // Busy-waits on the main thread until the microphone reports a position above zero, or
        // has stopped recording (access denied or a failed device), blocking the frame meanwhile.
        while (Microphone.IsRecording(null) && Microphone.GetPosition(null) <= 0)
        {
            // Wait until the microphone has started delivering samples
        }
        Recorder.Play();
        DebugConsole.Log("StartRecord");
    }

    public void Play()
    {
        // Reads all 441000 samples however long recording ran, so the playback clip always has the
        // full clip length.
        float[] data = GetClipData(0, 44100 * RECORD_TIME);
        if (data != null)
        {
            PlayClipData(data);
        }
    }

    public void StopRecord()
    {
        if (micArray.Length == 0)
        {
            return;
        }
        if (Microphone.IsRecording(null) == false)
        {
            return;
        }
        Microphone.End(null);
        Recorder.Stop();
        DebugConsole.Log("StopRecord");
    }

    public float[] GetClipData(int offset, int length)
    {
        if (Recorder.clip == null)
        {
            Debug.Log("GetClipData audio.clip is null");
            return null;
        }
        float[] samples = new float[length];
        Recorder.clip.GetData(samples, offset);
        return samples;
    }

    public void PlayClipData(float[] samples)
    {
        // Builds a non-streamed mono clip at 44100 Hz, exactly as long as the sample array.
        player.clip = AudioClip.Create("播放的录音", samples.Length, 1, 44100, false, false);
        player.clip.SetData(samples, 0);
        player.mute = false;
        player.pitch = pitch;
        player.Play();
        // Recording is ended after playback starts, so calling Play also stops the microphone.
        StopRecord();
    }

    public float GetAveragedVolume()
    {
        if (Recording == false)
        {
            return 0;
        }
        Recorder.clip.GetData(samples, 0);

        int last = 0;
        // Scans backwards for the last positive sample and uses it as the write position; if no
        // sample is positive, last stays 0.
        for (int i = samples.Length - 1; i >= 0; i--)
        {
            if (samples[i] > 0)
            {
                last = i;
                break;
            }
        }
        float total = 0;
        // Sums the absolute values of up to 256 samples before that point. Near the start fewer
        // are summed but the divisor stays 256: with last = 100, 100 samples are summed and
        // divided by 256.
        for (int i = Mathf.Max(0, last - 256); i < last; i++)
        {
            total += Mathf.Abs(samples[i]);
        }
        return total / 256f;
    }

    public float GetPlayingVolume()
    {
        float total = 0;
        // Reads the latest 256 output samples of channel 0 and averages their magnitudes.
        player.GetOutputData(volumeCache, 0);
        foreach (var item in volumeCache)
        {
            total += Mathf.Abs(item);
        }
        return total / 256;
    }
}
