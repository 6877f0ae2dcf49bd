/*
 * Represents one well on a plate: a fixed index, an optional sample ID and the
 * DetectorTaskCollection of work assigned to it. IsUsed treats any well with at least one task as
 * used. FindAssayTasks flattens the assay tasks of every detector task before filtering them.
 * Equality, cloning and serialization all cover the index, the sample ID and the tasks.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 加样板上的一个孔
    /// </summary>
    [Serializable]
    public class Well : ICesModel<Well>, ISerializable
    {
        const int schema = 1;

        /// <summary>
        /// 孔索引，从0开始
        /// </summary>
        public int WellIndex { get; private set; }

        /// <summary>
        /// 孔中样品的编号
        /// </summary>
        public string SampleId { get; set; }

        /// <summary>
        /// 孔的检测任务
        /// </summary>
        public DetectorTaskCollection Tasks { get; private set; }

        public Well(int wellIndex)
        {
            WellIndex = wellIndex;
            Tasks = new DetectorTaskCollection();
        }

        /// <summary>
        /// 孔是否有检测任务
        /// </summary>
        public bool IsUsed()
        {
            // A sample ID alone does not make a well count as used.
            return Tasks.Count > 0;
        }

        /// <summary>
        /// 查找孔中满足条件的体系任务
        /// </summary>
        public AssayTask[] FindAssayTasks(Func<AssayTask, bool> predicate)
        {
            // Results follow task order, and within each task the order of its assay tasks.
            return Tasks.SelectMany(x => x.AssayTasks).Where(predicate).ToArray();
        }

        #region IDeepClone
        public bool AreEqual(Well other)
        {
            if (other == null)
            {
                return false;
            }

            return this.WellIndex == other.WellIndex &&
                this.SampleId == other.SampleId &&
                this.Tasks.AreEqual(other.Tasks);
        }

        public Well DeepClone()
        {
            // The constructor's empty task collection is replaced by a clone of this well's tasks.
            return new Well(this.WellIndex)
            {
                SampleId = this.SampleId,
                Tasks = this.Tasks.DeepClone()
            };
        }
        #endregion

        #region ISerializable

        protected Well(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("Well diserialize.");
            // The schema value is read but not used.
            int readSchema = info.GetInt32("schema");
            this.WellIndex = info.GetInt32("WellIndex");
            // A null SampleId is saved and loaded as it is.
            this.SampleId = info.GetString("SampleId");
            this.Tasks = info.GetValue<DetectorTaskCollection>("Tasks");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("WellIndex", this.WellIndex);
            info.AddValue("SampleId", this.SampleId);
            info.AddValue("Tasks", this.Tasks);
        }
        #endregion
    }
}
