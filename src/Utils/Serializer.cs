/*
 * Writes and reads one object graph per file with BinaryFormatter. Save replaces any existing
 * file. Load casts the result to T, so a file holding another type throws InvalidCastException.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace ZakazMidador.Utils
{
    /// <summary>
    /// Binary files of [Serializable] objects, such as the catalogue cache.
    /// </summary>
    public static class Serializer
    {
        public static T Load<T>(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (T)new BinaryFormatter().Deserialize(stream);
            }
        }

        public static void Save(string path, object value)
        {
            using (var stream = File.Create(path))
            {
                new BinaryFormatter().Serialize(stream, value);
            }
        }
    }
}
