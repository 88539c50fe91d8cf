// Stand-in for UnityEngine audio: AudioClip (samples held in a float[]), AudioSource (Play prints "audio: <clip name>"),
// AudioListener (global volume held as state).
using System;
using System.Text;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        float[] data;
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        // A blank placeholder, as the scene loader makes for a missing clip: one second of silence.
        internal AudioClip() : this(44100, 1, 44100)
        {
        }

        AudioClip(int lengthSamples, int channels, int frequency)
        {
            samples = lengthSamples;
            this.channels = channels;
            this.frequency = frequency;
            data = new float[lengthSamples * channels];
        }

        // A clip from WAV data (PCM 8/16/24/32-bit or 32-bit float); data that is no WAV gives an empty clip.
        internal static AudioClip FromWav(string name, byte[] wav)
        {
            try
            {
                if (wav != null && wav.Length >= 44 && Encoding.ASCII.GetString(wav, 0, 4) == "RIFF" && Encoding.ASCII.GetString(wav, 8, 4) == "WAVE")
                {
                    int format = 0, channels = 0, frequency = 0, bits = 0;
                    int pos = 12;
                    while (pos + 8 <= wav.Length)
                    {
                        string id = Encoding.ASCII.GetString(wav, pos, 4);
                        int size = BitConverter.ToInt32(wav, pos + 4);
                        int body = pos + 8;
                        if (id == "fmt ")
                        {
                            format = BitConverter.ToInt16(wav, body);
                            channels = BitConverter.ToInt16(wav, body + 2);
                            frequency = BitConverter.ToInt32(wav, body + 4);
                            bits = BitConverter.ToInt16(wav, body + 14);
                        }
                        else if (id == "data" && channels > 0 && frequency > 0 && bits > 0)
                        {
                            int bytesPerSample = bits / 8;
                            int count = Math.Min(size, wav.Length - body) / bytesPerSample;
                            float[] samples = new float[count];
                            for (int i = 0; i < count; i++)
                                samples[i] = ReadSample(wav, body + i * bytesPerSample, bits, format == 3);
                            AudioClip clip = new AudioClip(count / channels, channels, frequency) { name = name };
                            Array.Copy(samples, clip.data, clip.data.Length);
                            return clip;
                        }
                        pos = body + size + (size & 1);
                    }
                }
            }
            catch (ArgumentException)
            {
            }
            return new AudioClip(0, 1, 44100) { name = name };
        }

        static float ReadSample(byte[] b, int at, int bits, bool isFloat)
        {
            if (isFloat && bits == 32) return BitConverter.ToSingle(b, at);
            switch (bits)
            {
                case 8: return (b[at] - 128) / 128f;
                case 16: return BitConverter.ToInt16(b, at) / 32768f;
                case 24: return ((b[at] << 8 | b[at + 1] << 16 | b[at + 2] << 24) >> 8) / 8388608f;
                case 32: return BitConverter.ToInt32(b, at) / 2147483648f;
                default: return 0f;
            }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (lengthSamples <= 0 || channels <= 0 || frequency <= 0)
                throw new ArgumentException("AudioClip.Create: length, channels and frequency must be greater than zero");
            return new AudioClip(lengthSamples, channels, frequency) { name = name };
        }

        // Reads data.Length values starting at sample offsetSamples, wrapping round the end as Unity does.
        public bool GetData(float[] data, int offsetSamples)
        {
            if (this.data.Length == 0) return false;
            int start = offsetSamples * channels;
            for (int i = 0; i < data.Length; i++)
                data[i] = this.data[(start + i) % this.data.Length];
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            if (this.data.Length == 0) return false;
            int start = offsetSamples * channels;
            for (int i = 0; i < data.Length; i++)
                this.data[(start + i) % this.data.Length] = data[i];
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// volume and mute are only held: nothing is heard in this stub and neither changes what
        /// Play prints or when isPlaying turns false, while in Unity they set how loud the source
        /// is.
        /// </summary>
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool loop;
        bool playing;
        float playStarted;

        // Playing lasts until Stop or, unless looping, until the clip's length has passed.
        public bool isPlaying
        {
            get
            {
                // The end is timed on scaled game time (Time.time), so at timeScale 0 isPlaying
                // stays true, while Unity plays audio in real time whatever timeScale is. Pitch 0
                // counts as 0.01 here, so a 1 s clip stops after 100 s; in Unity a source at pitch
                // 0 does not advance.
                if (playing && !loop && clip != null && Time.time - playStarted >= clip.length / Math.Max(Math.Abs(pitch), 0.01f))
                    playing = false;
                return playing;
            }
        }

        public void Play()
        {
            if (clip == null) return;
            Console.Out.WriteLine("audio: " + clip.name);
            playing = true;
            playStarted = Time.time;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }
}
