/*
 * Holds the SNP analysis settings as one collection of per-detector settings and finds a
 * detector's entry by name. Equality, deep cloning and serialization all work on that collection.
 * Its setter is private, so only the constructors and DeepClone assign it.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class SnpAnalysisSetting : ICesModel<SnpAnalysisSetting>, ISerializable
    {
        private const int schema = 1;

        public SnpDetectorAnalysisSettingCollection DetectorSettings { get; private set; }

        public SnpDetectorAnalysisSetting FindSetting(string detectorName)
        {
            // Returns the first entry with the exact detector name. First throws
            // InvalidOperationException when there is no match, so callers must ensure the
            // detector has an entry.
            return DetectorSettings.Where(x => x.DetectorName == detectorName).First();
        }

        public SnpAnalysisSetting()
        {
            // Starts with an empty collection so FindSetting and AreEqual have a collection to
            // work on.
            DetectorSettings = new SnpDetectorAnalysisSettingCollection();
        }

        #region ICesModel<SnpAnalysisSetting> Members

        public bool AreEqual(SnpAnalysisSetting other)
        {
            if (!DetectorSettings.AreEqual(other.DetectorSettings))
            {
                return false;
            }
            return true;
        }

        public SnpAnalysisSetting DeepClone()
        {
            // The object initializer can assign the private setter because it runs inside this
            // class; the clone gets its own deep copy of the collection.
            var clone = new SnpAnalysisSetting
                            {
                                DetectorSettings = DetectorSettings.DeepClone()
                            };
            return clone;
        }

        #endregion

        #region ISerializable Members

        protected SnpAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("SnpAnalysisSetting diserialize.");
            // Schema 1 is the only version, so the value is read but nothing branches on it.
            var schema = info.GetInt32("schema");

            DetectorSettings = info.GetValue<SnpDetectorAnalysisSettingCollection>("DetectorSettings");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("DetectorSettings", DetectorSettings);
        }

        #endregion
    }
}
