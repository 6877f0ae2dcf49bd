/*
 * File-backed store whose load returns a ModelFile2Data wrapper and whose save can also take
 * StringProperties.
 */
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    public interface IModelFile2<T> 
        where T : class, ISerializable
    {
        string FilePath { get; }
        bool Exists();
        ModelFile2Data<T> Load();
        void Save(T data);
        void Save(T data, StringProperties properties);
    }
}
