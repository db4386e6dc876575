/*
 * Reads, writes, tests and deletes one text file inside the persistent data folder, named by the
 * constructor argument. Each access rebuilds the path and goes to disk, and nothing is held in
 * memory.
 */
using System.IO;
using UnityEngine;

namespace Assets.Tools.Script.Serialized.LocalCache
{
    /// <summary>
    /// A string kept in a local file under Application.persistentDataPath.
    /// </summary>
    public class LcStringFile
    {
        private readonly string _name;

        public LcStringFile(string name)
        {
            _name = name;
        }

        private string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, _name); }
        }

        public bool HasCache()
        {
            return File.Exists(FilePath);
        }

        public string Value
        {
            // File.ReadAllText throws when the file is missing, so call HasCache first.
            get { return File.ReadAllText(FilePath); }
            set { File.WriteAllText(FilePath, value); }
        }

        public void DeleteCache()
        {
            File.Delete(FilePath);
        }
    }
}
