using System;
using System.IO;

namespace ZakazMidador.Utils
{
    /// <summary>
    /// The program's files: one data folder under the user's local application data, with the
    /// item pictures in a subfolder.
    /// </summary>
    public static class AppFiles
    {
        private static string DataFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZakazMidador");

        private static string PictureFolder => Path.Combine(DataFolder, "Pictures");

        public static void CreateFolders()
        {
            Directory.CreateDirectory(PictureFolder);
        }

        public static FileInfo GetFile(string name)
        {
            return new FileInfo(Path.Combine(DataFolder, name));
        }

        public static FileInfo GetPicture(string code)
        {
            return new FileInfo(Path.Combine(PictureFolder, code + ".png"));
        }
    }
}
