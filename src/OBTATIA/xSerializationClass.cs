/*
 * Serializes values of any type to byte arrays and back in two encodings: BinaryFormatter, whose
 * reads pass through a binder that remaps assembly names, and protobuf-net for protobuf-annotated
 * types. Each method builds and disposes its own MemoryStream, so no state is shared between
 * calls. Bytes must be read back with the same encoding that wrote them.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace OBTATIA
{
    sealed class VersionDeserializationBinder : SerializationBinder
    {
        public VersionDeserializationBinder() : base() { }
        public override Type BindToType(string assemblyName, string typeName)
        {
            string newassemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
            string[] src = newassemblyName.Split(',');
            if (assemblyName.StartsWith(src[0])) // Fixing name AssemblyVersion
                assemblyName = newassemblyName;
            return Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
        }
    }

    public class xSerialization<T>
    {
        /// <summary>
        /// BinaryFormatter requires T, and every object reachable from it, to be marked
        /// serializable; otherwise Serialize throws.
        /// </summary>
        public static byte[] Serialize(T obj)
        {
            IFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, obj);
                byte[] buffer = stream.ToArray();
                stream.Close();
                return buffer;
            }
        }

        public static T Deserialize(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                IFormatter formatter = new BinaryFormatter();

                stream.Write(data, 0, data.Length);
                // Rewinds after writing; without this the formatter would start reading at the end
                // of the stream and fail.
                stream.Position = 0;
                formatter.Binder = new VersionDeserializationBinder();
                T result = (T)formatter.Deserialize(stream);
                stream.Close();
                return result;
            }
        }

        public static T DeserializeProto(byte[] data)
        {

            // Wraps the given array directly, so the stream starts at position zero and needs no
            // rewind.
            using (MemoryStream stream = new MemoryStream(data))
            {
                return ProtoBuf.Serializer.Deserialize<T>(stream);
            }
        }

        public static byte[] SerializeProto(T obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(stream, obj);
                byte[] buffer = stream.ToArray();
                stream.Close();
                return buffer;
            }
        }
    }
}
