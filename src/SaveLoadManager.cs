/*
 * Keeps gold and the sound and music switches as JSON text in save.bin under the persistent data
 * path. Save overwrites the file with the live values and mirrors gold into GameConstant.SILVER.
 * CreateSave writes a first file from SILVER. Load reads the file into the GoldManager and
 * SoundManagerBJ statics, and Save and Load both turn to CreateSave when no file exists.
 */
using UnityEngine;
using System.IO;

public class SaveLoadManager : MonoBehaviour
{
    [Header("Classes")]
    public GoldManager goldManager;

    void Awake()
    {
        // Reads the saved sound and music at start; the gold stays from the silver sync.
        if (File.Exists(Application.persistentDataPath + "/save.bin"))
        {
            SaveData data = JsonUtility.FromJson<SaveData>(File.ReadAllText(Application.persistentDataPath + "/save.bin"));
            SoundManagerBJ.soundOn = data.savedSoundOn;
            SoundManagerBJ.musicOn = data.savedMusicOn;
        }
    }

    public void CreateSave()
    {
        // A new file is written only when none exists and the "_sliver" key is set, and Load then
        // reads it back.
        if (!File.Exists(Application.persistentDataPath + "/save.bin") && PlayerPrefs.HasKey("_sliver"))
        {
            FileStream file = File.Open(Application.persistentDataPath + "/save.bin", FileMode.Create);

            // A new save starts with sound and music on.
            SaveData data = new SaveData
            {
                savedGold = GameConstant.SILVER,
                savedSoundOn = true,
                savedMusicOn = true,
                dalrara = true,
            };
            StreamWriter writer = new StreamWriter(file);
            writer.Write(JsonUtility.ToJson(data));
            writer.Close();
            Load();
        }
    }

    public void Save()
    {
        if (File.Exists(Application.persistentDataPath + "/save.bin"))
        {
            // Truncate empties the file, so shorter JSON leaves no old text behind. dalrara is not
            // set here, so it is written as false.
            FileStream file = File.Open(Application.persistentDataPath + "/save.bin", FileMode.Truncate);

            SaveData data = new SaveData
            {
                savedGold = GoldManager.currentGold,
                savedSoundOn = SoundManagerBJ.soundOn,
                savedMusicOn =  SoundManagerBJ.musicOn,
            };

            // Gold is truncated to an int for SILVER.
            GameConstant.SILVER = (int)data.savedGold;
            StreamWriter writer = new StreamWriter(file);
            writer.Write(JsonUtility.ToJson(data));
            writer.Close();
        }
        else
        {
            CreateSave();
        }
    }

    public void Load()
    {
        // Any exception, such as a JSON parse error, deletes the file and writes a new one from
        // SILVER. The using declaration closes the stream as the exception leaves the try, so the
        // file is closed before the catch deletes it.
        try
        {
            if (File.Exists(Application.persistentDataPath + "/save.bin"))
            {
                FileStream file = File.Open(Application.persistentDataPath + "/save.bin", FileMode.Open);
                using StreamReader reader = new StreamReader(file);
                SaveData data = JsonUtility.FromJson<SaveData>(reader.ReadToEnd());
                
                GoldManager.currentGold = data.savedGold;
                SoundManagerBJ.soundOn = data.savedSoundOn;
                SoundManagerBJ.musicOn = data.savedMusicOn;

                reader.Close();
            }
            else
            {
                CreateSave();
            }
        }
        catch
        {
            FileInfo save = new FileInfo(Application.persistentDataPath + "/save.bin");
            save.Delete();
            CreateSave();
        }
    }
}

/// <summary>
/// JsonUtility writes and reads the public fields of this serializable class.
/// </summary>
[System.Serializable]
class SaveData
{
    public float savedGold;

    // Sound Saves
    public bool savedSoundOn;
    public bool savedMusicOn;

    public bool dalrara;
}
