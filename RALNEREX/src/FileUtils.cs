using System.IO;

/// <summary>
/// Files under the app's data folder: raw bytes, or an object in the binary form of SerializeData.
/// Writing creates the folder.
/// </summary>
public static class FileUtils
{
    public static bool Exists(string path)
    {
        return File.Exists(path);
    }

    /// <summary>
    /// Null when there is no such file.
    /// </summary>
    public static byte[] LoadBinaryFromFile(string path)
    {
        return File.Exists(path) ? File.ReadAllBytes(path) : null;
    }

    public static void WriteBinaryToFile(string path, byte[] data)
    {
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir))
            Directory.CreateDirectory(dir);
        File.WriteAllBytes(path, data ?? new byte[0]);
    }

    public static T LoadObjectFromFile<T>(string path)
    {
        return SerializeData.FromBinary<T>(LoadBinaryFromFile(path));
    }

    public static void WriteObjectToFile(string path, object obj)
    {
        WriteBinaryToFile(path, SerializeData.ToBinary(obj));
    }
}
