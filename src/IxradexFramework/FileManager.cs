/*
 * Writes and reads a binary save file in the application's persistent data folder. Save asks each
 * class for its entries and writes, in list order, the class count, then for each class its entry
 * count and each entry as a type byte and a value. Load reads the same layout, rebuilds each entry
 * through FileManagerData and hands each class its own list. Both calls therefore need the same
 * classes in the same order. Load reports the outcome through its callback instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IxradexFramework.FileSystem;
using UnityEngine;

namespace Assets.Scripts.IxradexFramework.FileSystem
{
    /// <summary>
    /// Saves classes to a file in Application.persistentDataPath: the count of classes, then for
    /// each its count of entries and each entry's type and value.
    /// </summary>
    public class FileManager
    {
        /// <summary>
        /// A shared instance; the manager keeps no state of its own.
        /// </summary>
        public static readonly FileManager System = new FileManager();

        private static string PathOf(string fileName)
        {
            return Path.Combine(Application.persistentDataPath, fileName);
        }

        public void Save(string fileName, List<FileManagedClass> classes)
        {
            // File.Create replaces any existing file, and the using block closes it even if
            // writing throws.
            using (BinaryWriter writer = new BinaryWriter(File.Create(PathOf(fileName))))
            {
                writer.Write(classes.Count);
                foreach (FileManagedClass managed in classes)
                {
                    List<FileManagerData> datas = managed.ConvertToSaveData(false);
                    writer.Write(datas.Count);
                    foreach (FileManagerData data in datas)
                    {
                        // The type byte is the enum's underlying value: Int32 is 0, Int16 1,
                        // Single 2, String 3 and Boolean 4.
                        writer.Write((byte)data.DataType);
                        switch (data.DataType)
                        {
                            case FileManagerTypes.Int32: writer.Write((int)data.DataValue); break;
                            case FileManagerTypes.Int16: writer.Write((short)data.DataValue); break;
                            case FileManagerTypes.Single: writer.Write((float)data.DataValue); break;
                            case FileManagerTypes.String: writer.Write((string)data.DataValue); break;
                            // The default arm writes Boolean entries.
                            default: writer.Write((bool)data.DataValue); break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the file back into the classes in order; done(false) when it is missing or can't be
        /// read.
        /// </summary>
        public void Load(string fileName, List<FileManagedClass> classes, Action<bool> done)
        {
            bool loaded = true;
            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(PathOf(fileName))))
                {
                    // A class count that differs from the file's is thrown as an error, so the
                    // catch reports it like any other failure.
                    if (reader.ReadInt32() != classes.Count)
                    {
                        throw new InvalidDataException(fileName);
                    }
                    foreach (FileManagedClass managed in classes)
                    {
                        int count = reader.ReadInt32();
                        List<FileManagerData> datas = new List<FileManagerData>();
                        for (int i = 0; i < count; i++)
                        {
                            datas.Add(ReadData(reader));
                        }
                        // Each class gets only the entries written for it; classes loaded before a
                        // later failure keep what they received.
                        managed.LoadFromSaveData(datas);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception counts as a failed load, whether the file is missing, ends early,
                // has an unknown type byte, or a class rejects its entries.
                loaded = false;
            }
            // The callback runs once, synchronously, after the file has been closed.
            done(loaded);
        }

        private static FileManagerData ReadData(BinaryReader reader)
        {
            FileManagerTypes dataType = (FileManagerTypes)reader.ReadByte();
            switch (dataType)
            {
                case FileManagerTypes.Int32: return new FileManagerData(dataType, reader.ReadInt32());
                case FileManagerTypes.Int16: return new FileManagerData(dataType, reader.ReadInt16());
                case FileManagerTypes.Single: return new FileManagerData(dataType, reader.ReadSingle());
                case FileManagerTypes.String: return new FileManagerData(dataType, reader.ReadString());
                case FileManagerTypes.Boolean: return new FileManagerData(dataType, reader.ReadBoolean());
                // An unknown type byte throws, and Load catches it.
                default: throw new InvalidDataException(dataType.ToString());
            }
        }

        public void Delete(string fileName)
        {
            // File.Delete does not throw when the file does not exist.
            File.Delete(PathOf(fileName));
        }
    }
}
