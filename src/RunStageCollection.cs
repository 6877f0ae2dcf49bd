/*
 * Ordered list of RunStage items. DeepClone creates an empty collection and fills it through
 * InternalClone, while equality and serialization are handled entirely by the CesCollection base
 * class.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 实验阶段的集合
    /// </summary>
    [Serializable]
    public class RunStageCollection : CesCollection<RunStage>, ICesModel<RunStageCollection>, ISerializable
    {
        public RunStageCollection()
        {
        }

        public RunStageCollection DeepClone()
        {
            var clone = new RunStageCollection();
            this.InternalClone(clone);
            return clone;
        }

        public bool AreEqual(RunStageCollection other)
        {
            return this.InternalEquals(other);
        }

        #region ISerializable

        protected RunStageCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
