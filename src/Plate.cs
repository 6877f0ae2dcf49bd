/*
 * Models a sample plate. Its PlateType fixes how many Well objects exist, and each well is created
 * with its index in order. GetUsedAssays and GetUsedDetectors walk every well's tasks and collect
 * the distinct non-null assays or detectors. Comparison, cloning and serialization go member by
 * member through PlateType and WellCollection.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 加样板
    /// </summary>
    [Serializable]
    public class Plate : ICesModel<Plate>, ISerializable
    {
        const int schema = 1;

        /// <summary>
        /// 加样板类型
        /// </summary>
        public PlateType PlateType { get; private set; }

        /// <summary>
        /// 孔集合，按孔索引排列
        /// </summary>
        public WellCollection Wells { get; private set; }

        /// <summary>
        /// 按加样板类型的孔数构造各孔
        /// </summary>
        public Plate(PlateType plateType)
        {
            PlateType = plateType;
            Wells = new WellCollection();
            // Example: Pt96 gives wells 0 to 95, so Wells[i].WellIndex equals i.
            for (int i = 0; i < plateType.WellCount; i++)
            {
                Wells.Add(new Well(i));
            }
        }

        /// <summary>
        /// 获取各孔任务中使用的体系
        /// </summary>
        public Assay[] GetUsedAssays()
        {
            // Distinct uses each Assay's default equality. Results keep the order of first
            // appearance, walking wells by index and then their tasks.
            return Wells.SelectMany(x => x.Tasks).SelectMany(x => x.Assays).Where(x => x != null).Distinct().ToArray();
        }

        /// <summary>
        /// 获取各孔任务中使用的检测器
        /// </summary>
        public Detector[] GetUsedDetectors()
        {
            return Wells.SelectMany(x => x.Tasks).Select(x => x.Detector).Where(x => x != null).Distinct().ToArray();
        }

        #region IDeepClone
        public bool AreEqual(Plate other)
        {
            if (other == null)
            {
                return false;
            }

            return this.PlateType.AreEqual(other.PlateType) && this.Wells.AreEqual(other.Wells);
        }

        public Plate DeepClone()
        {
            // The constructor builds fresh empty wells from the cloned type, and the initializer
            // then replaces them with a clone of the current wells, so task data carries over.
            return new Plate(this.PlateType.DeepClone())
            {
                Wells = this.Wells.DeepClone()
            };
        }
        #endregion

        #region ISerializable

        protected Plate(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("Plate diserialize.");
            // The schema value is read but not used.
            int readSchema = info.GetInt32("schema");
            this.PlateType = info.GetValue<PlateType>("PlateType");
            this.Wells = info.GetValue<WellCollection>("Wells");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("PlateType", this.PlateType);
            info.AddValue("Wells", this.Wells);
        }
        #endregion
    }
}
