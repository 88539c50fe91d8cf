/*
 * Writes and reads files under Application.persistentDataPath with BinaryFormatter, one serialized
 * record per argument in order. CreateFile and LoadFile work as a pair: LoadFile reads back as
 * many strings as the array it is given can hold, into that array. Their file suffix comes from
 * FromHex, while SaveFile takes any objects and appends ".bin". The path is joined by plain
 * concatenation, with no separator added between the directory and filename.
 */
using System;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Text;

public class SaveLoad
{
    public static void CreateFile(string filename, string[] arg)
    {
        byte[] suffixBytes = SaveLoad.FromHex("2e62696e");
        string suffix = Encoding.ASCII.GetString(suffixBytes);
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        // FileMode.Create replaces any earlier file of that name.
        FileStream fileStream = File.Open(Application.persistentDataPath + filename + suffix, FileMode.Create);
        foreach (string item in arg)
        {
            binaryFormatter.Serialize(fileStream, item);
        }
        fileStream.Close();
    }
    public static void LoadFile(string filename, string[] arg)
    {
        byte[] suffixBytes = SaveLoad.FromHex("2e62696e");
        string suffix = Encoding.ASCII.GetString(suffixBytes);
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        // A record whose type the formatter has to resolve makes StringOnlyBinder throw, so
        // LoadFile fails instead of building that object.
        binaryFormatter.Binder = new StringOnlyBinder();
        using FileStream fileStream = File.Open(Application.persistentDataPath + filename + suffix, FileMode.Open);
        // Reads exactly arg.Length records, and a file with fewer makes Deserialize throw.
        for (int i = 0; i < arg.Length; i++)
        {
            arg[i] = (string)binaryFormatter.Deserialize(fileStream);
            Debug.Log(arg[i]);
        }
        fileStream.Close();
    }
    public static void SaveFile(string filename, params object[] arg)
    {
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        FileStream fileStream = File.Open(Application.persistentDataPath + filename + ".bin", FileMode.Create);
        foreach (object item in arg)
        {
            binaryFormatter.Serialize(fileStream, item);
        }
        fileStream.Close();
    }
    private static byte[] FromHex(string hex)
    {
        hex = hex.Replace("-", string.Empty);
        // Each pair of hex digits becomes one byte, with dashes ignored, so "0a-ff" gives 10 and
        // 255. An odd last digit is dropped.
        byte[] bytes = new byte[hex.Length / 2];
        for (int i = 0; i < bytes.Length; i++)
        {
            bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
        }
        return bytes;
    }

    private sealed class StringOnlyBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }
}
