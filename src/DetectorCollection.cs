/*
 * Holds a freezable list of Detector models whose equality pairs named detectors by name rather
 * than by position.
 */
using System;
using System.Linq;
using Qualero.LineGene.Commons;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class DetectorCollection : CesCollection<Detector>, ICesModel<DetectorCollection>, ISerializable
    {
        public DetectorCollection()
        {
           
        }


        public DetectorCollection DeepClone()
        {
            var dc = new DetectorCollection();
            this.InternalClone(dc);

            return dc;
        }

        /// <summary>
        /// The counts must match first. An unnamed detector is then paired with the detector at the
        /// same index in other, while a named one is paired with the first detector in other that
        /// has the same name, so reordering named detectors still compares equal. A name missing
        /// from other yields null, which Detector.AreEqual rejects.
        /// </summary>
        public bool AreEqual(DetectorCollection other)
        {
            return this.InternalEquals(other, (index) =>
            {
                if (string.IsNullOrEmpty(this[index].Name))
                {
                    return other[index];
                }
                else
                {
                    return other.FirstOrDefault(x => x.Name == this[index].Name);
                }
            });
        }


        #region ISerializable

        protected DetectorCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
