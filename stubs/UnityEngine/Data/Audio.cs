// Stand-in for the Unity engine (UnityEngine): not the engine; lets the scripts run without it.
using System;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    // Samples are kept interleaved in a float buffer; reads and writes past the end wrap to the start.
    public class AudioClip : Object
    {
        internal float[] data;
        internal Action fill;

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0; } }

        AudioClip() { }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.samples = lengthSamples;
            clip.channels = channels;
            clip.frequency = frequency;
            clip.data = new float[lengthSamples * channels];
            return clip;
        }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            return Create(name, lengthSamples, channels, frequency, stream);
        }

        public bool GetData(float[] buffer, int offsetSamples)
        {
            if (data.Length == 0) return false;
            if (fill != null) fill();
            for (int i = 0; i < buffer.Length; i++) buffer[i] = data[(offsetSamples * channels + i) % data.Length];
            return true;
        }

        public bool SetData(float[] buffer, int offsetSamples)
        {
            if (data.Length == 0) return false;
            for (int i = 0; i < buffer.Length; i++) data[(offsetSamples * channels + i) % data.Length] = buffer[i];
            return true;
        }
    }

    // isPlaying holds for the clip's length of game time (Time.time), scaled by pitch, or until Stop.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        [NonSerialized] bool playing;
        [NonSerialized] float startTime;

        float Elapsed { get { return (Time.time - startTime) * Math.Abs(pitch); } }

        public bool isPlaying
        {
            get
            {
                return playing && clip != null && (loop || Elapsed < clip.length)
                    && enabled && (go == null || go.activeInHierarchy);
            }
        }

        public float time
        {
            get
            {
                if (!isPlaying) return 0;
                return loop && clip.length > 0 ? Elapsed % clip.length : Elapsed;
            }
        }

        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }

        public void Stop() { playing = false; }

        // The last samples played up to now, at this source's volume; silence when muted or idle.
        public void GetOutputData(float[] samples, int channel)
        {
            Array.Clear(samples, 0, samples.Length);
            if (!isPlaying || mute || clip.samples == 0) return;
            if (clip.fill != null) clip.fill();
            int end = (int)(time * clip.frequency);
            for (int i = 0; i < samples.Length; i++)
            {
                int s = end - samples.Length + i;
                if (loop) s = (s % clip.samples + clip.samples) % clip.samples;
                if (s >= 0 && s < clip.samples) samples[i] = clip.data[s * clip.channels + Math.Min(channel, clip.channels - 1)] * volume;
            }
        }
    }

    public class AudioListener : Behaviour { }

    // One stand-in device. Its sound is the 16-bit PCM WAV file named by UNITY_MICROPHONE_WAV
    // (mixed to mono, resampled), then silence; with no file it hears silence. Samples arrive in
    // the clip as time passes: game time or, while the game waits on the device, real time.
    public static class Microphone
    {
        const string Device = "Stand-in Microphone";
        static AudioClip clip;
        static float[] sound;
        static bool recording, looping;
        static float startTime;
        static readonly Stopwatch watch = new Stopwatch();
        static long written;

        public static string[] devices { get { return new string[] { Device }; } }

        /// <summary>
        /// Every Microphone method here ignores deviceName because there is only one device, while
        /// Unity picks the device by that name, with null meaning the default device.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            if (recording) End(deviceName);
            clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            clip.fill = Fill;
            sound = ReadWav(Environment.GetEnvironmentVariable("UNITY_MICROPHONE_WAV"), frequency);
            looping = loop;
            recording = true;
            startTime = Time.time;
            watch.Restart();
            written = 0;
            return clip;
        }

        public static void End(string deviceName)
        {
            if (!recording) return;
            Fill();
            clip.fill = null;
            recording = false;
        }

        public static bool IsRecording(string deviceName)
        {
            if (recording) Fill();
            return recording;
        }

        public static int GetPosition(string deviceName)
        {
            if (!recording) return 0;
            Fill();
            return recording ? (int)(written % clip.samples) : 0;
        }

        static void Fill()
        {
            if (!recording) return;
            double seconds = Math.Max(Time.time - startTime, watch.Elapsed.TotalSeconds);
            long now = (long)(seconds * clip.frequency);
            if (!looping && now >= clip.samples)
            {
                now = clip.samples;
                recording = false;
                clip.fill = null;
            }
            for (long i = written; i < now; i++)
                clip.data[i % clip.samples] = sound != null && i < sound.Length ? sound[i] : 0;
            written = now;
        }

        static float[] ReadWav(string path, int frequency)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            byte[] b = File.ReadAllBytes(path);
            if (b.Length < 12 || BitConverter.ToInt32(b, 0) != 0x46464952 || BitConverter.ToInt32(b, 8) != 0x45564157) return null;
            int channels = 0, rate = 0, bits = 0;
            for (int p = 12; p + 8 <= b.Length;)
            {
                string id = System.Text.Encoding.ASCII.GetString(b, p, 4);
                int size = BitConverter.ToInt32(b, p + 4), body = p + 8;
                if (id == "fmt ")
                {
                    if (BitConverter.ToInt16(b, body) != 1) return null;
                    channels = BitConverter.ToInt16(b, body + 2);
                    rate = BitConverter.ToInt32(b, body + 4);
                    bits = BitConverter.ToInt16(b, body + 14);
                }
                else if (id == "data")
                {
                    if (bits != 16 || channels < 1 || rate < 1) return null;
                    int frames = Math.Min(size, b.Length - body) / (2 * channels);
                    float[] mono = new float[frames];
                    for (int f = 0; f < frames; f++)
                    {
                        float sum = 0;
                        for (int c = 0; c < channels; c++) sum += BitConverter.ToInt16(b, body + (f * channels + c) * 2) / 32768f;
                        mono[f] = sum / channels;
                    }
                    return Resample(mono, rate, frequency);
                }
                p = body + size + (size & 1);
            }
            return null;
        }

        static float[] Resample(float[] s, int from, int to)
        {
            if (from == to || s.Length == 0) return s;
            float[] r = new float[(long)s.Length * to / from];
            for (int i = 0; i < r.Length; i++)
            {
                double x = (double)i * from / to;
                int i0 = (int)x, i1 = Math.Min(i0 + 1, s.Length - 1);
                r[i] = (float)(s[i0] + (s[i1] - s[i0]) * (x - i0));
            }
            return r;
        }
    }
}
