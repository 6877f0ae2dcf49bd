/*
 * Typed collection of StandardCurveResult entries with a lookup by assay; cloning and equality are
 * delegated to the CesCollection base through InternalClone and InternalEquals.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class StandardCurveResultCollection : CesCollection<StandardCurveResult>, ICesModel<StandardCurveResultCollection>
    {
        public StandardCurveResultCollection()
        { }

        public StandardCurveResult Find(Assay assay)
        {
            // Matches on channel and detector name only, not AssayName, so with several results
            // for one detector and channel the first in collection order is returned; no match
            // gives null.
            return this.Where(x => x.ChannelIndex == assay.ChannelIndex && x.DetectorName == assay.Detector.Name).FirstOrDefault();
        }

        #region ISerializable 成员

        protected StandardCurveResultCollection(SerializationInfo info, StreamingContext context) :
                base(info, context)
        {
        }

        #endregion
        #region ICesModel 成员

        public StandardCurveResultCollection DeepClone()
        {
            StandardCurveResultCollection clone = new StandardCurveResultCollection();
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(StandardCurveResultCollection other)
        {
            return InternalEquals(other);
        }

        #endregion
    }
}
