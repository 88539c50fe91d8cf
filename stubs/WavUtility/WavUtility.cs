// Stand-in for WavUtility: turns an AudioClip into 16-bit PCM WAV bytes and, when asked, saves them under persistentDataPath.
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class WavUtility
{
    private const int BitsPerSample = 16;

    public static byte[] FromAudioClip(AudioClip audioClip, out string filepath, bool saveAsFile = true, string dirname = "recordings")
    {
        var samples = new float[audioClip.samples * audioClip.channels];
        audioClip.GetData(samples, 0);
        byte[] bytes = Encode(samples, audioClip.channels, audioClip.frequency);
        filepath = null;
        if (saveAsFile)
        {
            string folder = Path.Combine(Application.persistentDataPath, dirname);
            Directory.CreateDirectory(folder);
            filepath = Path.Combine(folder, DateTime.UtcNow.ToString("yyMMdd-HHmmss-fff") + ".wav");
            File.WriteAllBytes(filepath, bytes);
        }
        Console.WriteLine("wav: " + audioClip.name + " " + bytes.Length + " bytes" + (filepath != null ? " saved " + filepath : ""));
        return bytes;
    }

    // RIFF header, "fmt " chunk for PCM, then the samples clamped to [-1, 1] as little-endian 16-bit integers.
    private static byte[] Encode(float[] samples, int channels, int frequency)
    {
        int blockAlign = channels * BitsPerSample / 8;
        int dataSize = samples.Length * 2;
        using (var stream = new MemoryStream(44 + dataSize))
        using (var writer = new BinaryWriter(stream))
        {
            writer.Write(Encoding.ASCII.GetBytes("RIFF"));
            writer.Write(36 + dataSize);
            writer.Write(Encoding.ASCII.GetBytes("WAVE"));
            writer.Write(Encoding.ASCII.GetBytes("fmt "));
            writer.Write(16);
            writer.Write((short)1);
            writer.Write((short)channels);
            writer.Write(frequency);
            writer.Write(frequency * blockAlign);
            writer.Write((short)blockAlign);
            writer.Write((short)BitsPerSample);
            writer.Write(Encoding.ASCII.GetBytes("data"));
            writer.Write(dataSize);
            foreach (float sample in samples)
            {
                writer.Write((short)(Math.Clamp(sample, -1f, 1f) * short.MaxValue));
            }
            writer.Flush();
            return stream.ToArray();
        }
    }
}
