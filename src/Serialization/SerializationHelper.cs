/*
 * Wraps BinaryFormatter for byte-array round trips and deep copies, and holds one lazily created
 * MySerializationBinder that is shared by all callers. Only CreateFormatter attaches that binder;
 * DeepClone, Serialize and Deserialize each build a formatter with default type binding.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Qualero.LineGene.Models.Serialization
{
    public static class SerializationHelper
    {
        private static MySerializationBinder _binder;
        public static MySerializationBinder Binder
        {
            get
            {
                // The binder is created on first access and reused afterwards, so types added with
                // RegistryType stay registered for every formatter that CreateFormatter returns.
                if (_binder == null)
                {
                    _binder = new MySerializationBinder();
                }
                return _binder;
            }
        }

        public static IFormatter CreateFormatter(Type serializeType)
        {
            return new BinaryFormatter { Binder = Binder };
        }

        public static T DeepClone<T>(T obj) where T : ISerializable
        {
            using (Stream stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, obj);
                // Rewinds to the start so that Deserialize reads the object just written; the
                // result is a new object graph rebuilt from the stream.
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }

        public static byte[] Serialize<T>(T obj)
        {
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, obj);
                stream.Seek(0, SeekOrigin.Begin);
                return stream.ToArray();
            }
        }

        public static T Deserialize<T>(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                var formatter = new BinaryFormatter();
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
