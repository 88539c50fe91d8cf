// Stand-in for Stan's Assets cameras (UM_Camera, AndroidCamera, IOSCamera): the gallery returns the image file named by env CAMERA_IMAGE.
using System;
using System.IO;
using SA.Common.Pattern;
using UnityEngine;

public enum ISN_ImageSource
{
    Library
}

public class UM_Camera : Singleton<UM_Camera>
{
    public event Action<UM_ImagePickResult> OnImagePicked = delegate { };

    // The platform cameras hand their pick here, as the real UM_Camera forwards theirs.
    internal void PickFromGallery()
    {
        string path = Environment.GetEnvironmentVariable("CAMERA_IMAGE");
        Texture2D image = null;
        if (!string.IsNullOrEmpty(path) && File.Exists(path))
        {
            image = new Texture2D(2, 2);
            if (!image.LoadImage(File.ReadAllBytes(path)))
            {
                image = null;
            }
        }
        Console.WriteLine(image != null
            ? "camera: picked " + Path.GetFileName(path) + " " + image.width + "x" + image.height
            : "camera: no image picked");
        OnImagePicked(new UM_ImagePickResult(image));
    }
}

public class AndroidCamera : Singleton<AndroidCamera>
{
    public void GetImageFromGallery()
    {
        UM_Camera.Instance.PickFromGallery();
    }
}

public class IOSCamera : Singleton<IOSCamera>
{
    public void PickImage(ISN_ImageSource source)
    {
        UM_Camera.Instance.PickFromGallery();
    }
}
