/*
 * Records microphone audio and plays it back through an AudioSource. StartRecord starts a looping
 * 10-second capture at 44100 Hz from the default device into RecAudio. SendRecord stops the
 * capture, copies the samples into a NetworkSounds holder and passes it to PlayConvertad2, which
 * builds a new clip from them. SoundRecordingProcess counts down ten seconds on txtSeconds, then
 * calls SendRecord.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoundRND : MonoBehaviour {


    public AudioClip RecAudio;

    public AudioClip Converted;

    public AudioSource ads;

    public Text txtSeconds;

    public void StartRecord()
    {
        RecAudio = null;
        RecAudio = Microphone.Start(null, true, 10, 44100);
    }

    IEnumerator SoundRecordingProcess()
    {
        // Counts from 10 down to 1: i = 10 shows "00:10" and i = 5 shows "00:05".
        for (int i = 10; i > 0; i--)
        {
            if(i == 10)
            {
                txtSeconds.text = "00:" + i.ToString();
            }
            else
            {
                txtSeconds.text = "00:0" + i.ToString();
            }
            
            yield return new WaitForSeconds(1);
        }

        SendRecord();
    }

    public void SendRecord()
    {
        Microphone.End(null);

        // The buffer holds the samples for every channel, interleaved, so its length is the sample
        // count times the channel count.
        float[] samples = new float[RecAudio.samples * RecAudio.channels];

        RecAudio.GetData(samples,0);

        NetworkSounds sounds = new NetworkSounds();

        sounds.samples = samples;

        sounds.channels = RecAudio.channels;

        PlayConvertad2(sounds);
    }


    public void PlayConvertad(float[] f, int chan)
    {
        Converted = AudioClip.Create("data", f.Length, chan, 44100, true);
        Converted.SetData(f, 0);
        // A clip that is already playing is not interrupted. In that case the new clip is kept in
        // Converted but not played.
        if (!ads.isPlaying)
        {
            ads.clip = Converted;
            ads.Play();
        }
    }

    public void PlayConvertad2(NetworkSounds networkSounds)
    {
        Converted = AudioClip.Create("data", networkSounds.samples.Length, networkSounds.channels, 44100, true);
        Converted.SetData(networkSounds.samples, 0);
        if (!ads.isPlaying)
        {
            ads.clip = Converted;
            ads.Play();
        }
    }

}
[System.Serializable]
public class NetworkSounds
{
    public float[] samples;

    public int channels;
}
