/*
 * Thin static wrappers over System.IO.File that read or write a whole file as text and check
 * whether a file exists.
 */
using System.IO;

public static class FileTools{

    //============================= PUBLIC =============================

    public static string Read(string path)
    {
        return File.ReadAllText(path);
    }

    public static void Write(string path, string contents)
    {
        File.WriteAllText(path, contents);
    }

    public static bool Exists(string path)
    {
        return File.Exists(path);
    }

}
