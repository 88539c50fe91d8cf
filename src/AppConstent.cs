/*
 * On Start, creates tmp.dat and writes five bytes of byt, starting at index 1.
 */
using UnityEngine;
using System.IO;

public class AppConstent : MonoBehaviour
{

    public byte[] byt;

    public void Start()
    {
        using FileStream fs =  File.Create("tmp.dat");
        fs.Write(byt, 1, 5);
        fs.Close();

    }
}
