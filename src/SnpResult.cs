/*
 * Top-level container for SNP results, holding an SnpWdResultCollection that is created on first
 * access. It can be cleared in place, compared, deep cloned and saved as schema 1.
 */
using System;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    [Serializable]
    //需保存到结果文件中的模型类
    public class SnpResult : ICesModel<SnpResult>, ISerializable
    {
        const int schema = 1;

        private SnpWdResultCollection _wdResults;
        public SnpWdResultCollection WdResults
        {
            get
            {
                if(_wdResults == null)
                {
                    _wdResults = new SnpWdResultCollection();
                }

                return _wdResults;
            }
        }

        /// <summary>
        /// 无参数构造函数
        /// </summary>
        public SnpResult()
        { }

        public void Clear()
        {
            // Empties an existing collection without creating one.
            if(_wdResults != null) _wdResults.Clear();
        }

        #region 克隆

        public bool AreEqual(SnpResult other)
        {
            // Compares the backing fields, so the comparison creates no collections on either
            // side.
            if (!CesModelHelper.AreEqual(this._wdResults, other._wdResults)) return false;

            return true;
        }

        public SnpResult DeepClone()
        {
            return new SnpResult()
            {
                _wdResults = CesModelHelper.DeepClone(this._wdResults),
            };
        }

        #endregion 克隆

        #region 序列化和反序列化

        protected SnpResult(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("SnpResult diserialize.");
            var _sch = info.GetInt32("schema");
            // Assigned to the backing field; a stored null is replaced by an empty collection on
            // first access through WdResults.
            this._wdResults = info.GetValue<SnpWdResultCollection>("WdResults");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            // Writes the backing field, which is null if WdResults was never read.
            info.AddValue("WdResults", this._wdResults);
        }

        #endregion 序列化和反序列化
    }
}
