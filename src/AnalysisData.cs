/*
 * Holds per-channel, per-well intensity series in one dictionary keyed by a packed integer, so
 * callers store and look up a series by channel and well index through CreateIntensityKey.
 * GetIntensities returns null for a pair that was never set, and GetCycleCount reads the series
 * length from whichever entry the dictionary yields first. Equality, deep cloning and custom
 * serialization all walk the same dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 用于数据分析的样品、探头信息和数据结果
    ///     注：如果Channel没有数据则直接返回null，不统计到Channels中
    /// </summary>
    [Serializable]
    public class AnalysisData : ICesModel<AnalysisData>, ISerializable
    {
        private const int schema = 1;

        public Dictionary<int, double[]> Intensities { get; private set; }

        public AnalysisData() 
        {
            Intensities = new Dictionary<int, double[]>();
        }

        /// <summary>
        /// Packs the channel into the upper 16 bits and the well into the lower 16: channel 2, well
        /// 5 gives (2 &lt;&lt; 16) + 5 = 131077. Keys stay distinct only while wellIndex lies in
        /// 0..65535.
        /// </summary>
        public int CreateIntensityKey(int channelIndex, int wellIndex)
        {
            return (channelIndex << 16) + wellIndex;
        }

        public double[] GetIntensities(int channelIndex, int wellIndex)
        {
            int key = CreateIntensityKey(channelIndex, wellIndex);
            if (Intensities.ContainsKey(key))
            {
                return Intensities[key];
            }
            return null;
        }
        public void SetIntensities(int channelIndex, int wellIndex, double[] intensities)
        {
            int key = CreateIntensityKey(channelIndex, wellIndex);
            Intensities[key] = intensities;
        }

        /// <summary>
        /// Takes every series to have the same length; an empty dictionary yields 0 cycles.
        /// </summary>
        public int GetCycleCount()
        {
            if (Intensities.Count == 0) return 0;
            return Intensities.Values.First().Length;
        }

        #region ICesModel 成员

        public bool AreEqual(AnalysisData other)
        {
            // Equal counts plus every key of this instance being present in other means both hold
            // the same key set, so only one direction needs checking.
            if (Intensities.Count != other.Intensities.Count) return false;
            foreach (int key in Intensities.Keys)
            {
                if (!other.Intensities.ContainsKey(key)) return false;
                if (!ArrayHelper.AreEqual<double>(Intensities[key], other.Intensities[key])) return false;
            }
            return true;
        }

        public AnalysisData DeepClone()
        {
            AnalysisData clone = new AnalysisData();
            foreach (int key in this.Intensities.Keys)
            {
                clone.Intensities.Add(key, Intensities[key].DeepClone());
            }
            return clone;
        }
        #endregion

        #region ISerializable 成员

        protected AnalysisData(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("AnalysisData diserialize.");
            int originSchema = info.GetInt32("schema");
            Intensities = info.GetDictionary<int, double[]>("Intensities");
        }
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddDictionary<int, double[]>("Intensities", Intensities);
        }
        #endregion
    }
}
