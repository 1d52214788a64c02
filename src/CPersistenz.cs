/*
 * Writes an object graph to a file with BinaryFormatter and reads one back. saveObject creates or
 * overwrites the file, and loadObject opens an existing one and lets OwnTypesBinder resolve each
 * type name in the stream. Both close the stream in a finally block, so the file is released even
 * when serialization throws.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace NanoVNA_Leitung
{
    public static class CPersistenz
    {
        public static void saveObject(Object o, String pfad)
        {
            FileStream fs = new FileStream(pfad, FileMode.Create,
                       FileAccess.Write, FileShare.None);
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(fs, o);
            }
            finally
            {
                fs.Close();
            }
        }




        public static Object loadObject(String pfad)
        {
            FileStream fs = new FileStream(pfad, FileMode.Open,
                          FileAccess.Read, FileShare.Read);
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new OwnTypesBinder();
                Object o = formatter.Deserialize(fs);
                return o;
            }
            finally
            {
                fs.Close();
            }
        }

        // Only types of this program may be read back from a file
        private sealed class OwnTypesBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The assembly name from the stream is ignored, and the type is looked up by full
                // name in this program's assembly only. An unknown name throws instead of
                // returning null.
                Type t = typeof(CPersistenz).Assembly.GetType(typeName, false);
                if (t == null)
                    throw new SerializationException("Unzulässiger Typ: " + typeName);
                return t;
            }
        }

    }
}
