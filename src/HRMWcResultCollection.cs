/*
 * A serializable collection of per-well HRM results with no members of its own beyond
 * construction, deep copy and equality, which reuse the base collection's InternalClone and
 * InternalEquals and return this concrete type.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 熔解曲线反应体系分析结果集合
    /// </summary>
    [Serializable]
    public class HRMWcResultCollection : CesCollection<HRMWcResult>,ICesModel<HRMWcResultCollection>,ISerializable
    {
        public HRMWcResultCollection()
            : base()
        {
        }


        #region serialization and diserialization


        protected HRMWcResultCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }


        #endregion


        #region implements ICesModel members


        public HRMWcResultCollection DeepClone()
        {
            HRMWcResultCollection result = new HRMWcResultCollection();
            InternalClone(result);
            return result;
        }

        public bool AreEqual(HRMWcResultCollection other)
        {
            return InternalEquals(other);
        }


        #endregion


    }
}
