using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    public interface ICesModel<T> : ISerializable where T : class
    {
        T DeepClone();
        bool AreEqual(T other);
    }
}
