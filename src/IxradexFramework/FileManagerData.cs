using System;
using System.Collections.Generic;

namespace IxradexFramework.FileSystem
{
    public enum FileManagerTypes
    {
        Int32,
        Int16,
        Single,
        String,
        Boolean
    }

    /// <summary>
    /// One typed entry of a save; the value is boxed as its type, so it unboxes to that type.
    /// </summary>
    public class FileManagerData
    {
        public FileManagerTypes DataType;
        public object DataValue;

        public FileManagerData(FileManagerTypes dataType, object dataValue)
        {
            DataType = dataType;
            switch (dataType)
            {
                case FileManagerTypes.Int32:
                    DataValue = Convert.ToInt32(dataValue);
                    break;
                case FileManagerTypes.Int16:
                    DataValue = Convert.ToInt16(dataValue);
                    break;
                case FileManagerTypes.Single:
                    DataValue = Convert.ToSingle(dataValue);
                    break;
                case FileManagerTypes.String:
                    DataValue = Convert.ToString(dataValue);
                    break;
                default:
                    DataValue = Convert.ToBoolean(dataValue);
                    break;
            }
        }
    }

    /// <summary>
    /// A class that FileManager saves as a list of typed entries and loads back in the same order.
    /// </summary>
    public abstract class FileManagedClass
    {
        public abstract List<FileManagerData> ConvertToSaveData(bool fromLoad);

        public abstract void LoadFromSaveData(List<FileManagerData> datas);
    }
}
