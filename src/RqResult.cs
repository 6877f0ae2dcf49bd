/*
 * Holds the per-sample relative quantification results as a collection that is created on first
 * access. It can empty that collection without creating it, and it clones, compares and serializes
 * through the backing field so that unused instances keep a null collection.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class RqResult : ICesModel<RqResult>, ISerializable
    {
        private RqSdResultCollection _sdResults;

        private const int schema = 1;

        public RqSdResultCollection SdResults
        {
            get
            {
                // Created on first read so callers can add results straight away.
                if (_sdResults == null)
                {
                    _sdResults = new RqSdResultCollection();
                }
                return _sdResults;
            }
        }

        public RqResult()
        {
        }

        public void Clear()
        {
            // Clearing a collection that was never created is skipped, so Clear has no allocation
            // side effect.
            if (_sdResults != null)
            {
                _sdResults.Clear();
            }
        }

        #region ICesModel<RqResult> Members

        public bool AreEqual(RqResult other)
        {
            if (!CesModelHelper.AreEqual(_sdResults, other._sdResults))
            {
                return false;
            }
            return true;
        }

        public RqResult DeepClone()
        {
            // A new instance gets a deep copy of the results, so the clone never shares the
            // collection.
            var clone = new RqResult
                            {
                                _sdResults = CesModelHelper.DeepClone(_sdResults)
                            };
            return clone;
        }

        #endregion

        #region ISerializable Members

        protected RqResult(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("RqResult diserialize.");
            var schema = info.GetInt32("schema");

            // Schema 1 is the only version, so the schema value is read but nothing depends on it.
            _sdResults = info.GetValue<RqSdResultCollection>("SdResults");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("SdResults", _sdResults);
        }
        #endregion
    }
}
