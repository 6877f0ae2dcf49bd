/*
 * Container for melt analysis results, holding a MeltAssayResultCollection that is created on
 * first access and emptied in place by Clear rather than replaced. Schema 2 streams carry the
 * collection, while schema 1 streams load with none.
 */
using System;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    [Serializable]
    //需保存到结果文件中的模型类
    public class MeltResult : ICesModel<MeltResult>, ISerializable
    {
        const int schema = 2;

        private MeltAssayResultCollection _assayResults;
        public MeltAssayResultCollection AssayResults
        {
            get
            {
                if(_assayResults == null)
                {
                    _assayResults = new MeltAssayResultCollection();
                }

                return _assayResults;
            }
        }

        /// <summary>
        /// 无参数构造函数
        /// </summary>
        public MeltResult()
        { }

        public void Clear()
        {
            // A collection that was never created is left alone instead of being allocated just to
            // be emptied.
            if(_assayResults != null) _assayResults.Clear();
        }

        #region 克隆

        public bool AreEqual(MeltResult other)
        {
            // Goes through the property, so both sides get an empty collection created if they had
            // none before the comparison.
            if (!CesModelHelper.AreEqual(this.AssayResults, other.AssayResults)) return false;

            return true;
        }

        public MeltResult DeepClone()
        {
            // Clones the backing field, so a collection that was never created stays absent in the
            // copy.
            return new MeltResult()
            {
                _assayResults = CesModelHelper.DeepClone(this._assayResults),
            };
        }

        #endregion 克隆

        #region 序列化和反序列化

        protected MeltResult(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("MeltResult diserialize.");
            var _sch = info.GetInt32("schema");
            // Schema 1 streams carry no AssayResults; the field stays null and the getter supplies
            // an empty collection.
            if(_sch > 1)
            {
                this._assayResults = info.GetValue<MeltAssayResultCollection>("AssayResults");
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            // Writes the backing field, which is null if AssayResults was never read.
            info.AddValue("AssayResults", this._assayResults);
        }

        #endregion 序列化和反序列化
    }
}
