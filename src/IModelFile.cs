/*
 * File-backed store that checks existence, loads and saves one serializable class instance.
 */
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    public interface IModelFile<T> 
        where T : class, ISerializable
    {
        string FilePath { get; }
        bool Exists();
        T Load();
        void Save(T data);
    }
}
