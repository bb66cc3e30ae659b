// Stand-in for the NativeGallery plug-in (the phone's photo gallery, a device service): the image is written to
// <persistentDataPath>/Gallery/<album>/<fileName> on this machine.
using System.IO;
using UnityEngine;

namespace NativeGalleryNamespace
{
    public static class NativeGallery
    {
        public delegate void MediaSaveCallback(bool success, string path);

        public static void SaveImageToGallery(byte[] mediaBytes, string album, string filename, MediaSaveCallback callback)
        {
            var folder = Path.Combine(Application.persistentDataPath, "Gallery", album);
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, filename);
            File.WriteAllBytes(path, mediaBytes);
            callback?.Invoke(true, path);
        }
    }
}
