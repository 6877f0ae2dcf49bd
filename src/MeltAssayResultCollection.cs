/*
 * Collection of melt results, one per detector and channel, with a lookup on that pair. Cloning,
 * equality and serialization pass their work to the CesCollection base.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class MeltAssayResultCollection : CesCollection<MeltAssayResult>, ICesModel<MeltAssayResultCollection>, ISerializable
    {
        public MeltAssayResultCollection()
        {
        }

        /// <summary>
        /// Returns the first result whose detector name and channel both match, or null when none
        /// does; any later duplicates are never reached.
        /// </summary>
        public MeltAssayResult Find(string detectorName, int channelIndex)
        {
            return this.FirstOrDefault(x => x.DetectorName == detectorName && x.ChannelIndex == channelIndex);
        }

        protected MeltAssayResultCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #region ICesModel<MeltAssayResultCollection> Members

        public MeltAssayResultCollection DeepClone()
        {
            // Created empty so the base InternalClone fills an object of this derived type.
            var clone = new MeltAssayResultCollection();
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(MeltAssayResultCollection other)
        {
            return InternalEquals(other);
        }

        #endregion
    }
}
