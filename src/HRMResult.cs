/*
 * Holds the melt analysis outcome as a collection of per-assay HRM results that is created on
 * first read of AssayResults. Clear, AreEqual, DeepClone and GetObjectData all use the field, so a
 * result whose collection was never read keeps it null through cloning and serialization, and the
 * getter creates it later.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 熔解分析结果
    /// </summary>
    [Serializable]
    public class HRMResult : ICesModel<HRMResult>, ISerializable
    {
        private HRMAssayResultCollection _assayResults;
 
        private const int schema = 1;//current schema

        /// <summary>
        /// 各反应体系熔解曲线分析结果集合
        /// </summary>
        public HRMAssayResultCollection AssayResults
        {
            get
            {
                if (_assayResults == null)
                {
                    _assayResults = new HRMAssayResultCollection();
                }

                return _assayResults;
            }
        }

        public HRMResult()
        {
        }

        /// <summary>
        /// Empties an existing collection but does not create one when it is still null.
        /// </summary>
        public void Clear()
        {
            if (_assayResults != null)
            {
                _assayResults.Clear();
            }
        }


        #region ICesModel members


        public bool AreEqual(HRMResult other)
        {
            if (!CesModelHelper.AreEqual(_assayResults, other._assayResults))
            {
                return false;
            }

            return true;
        }

        public HRMResult DeepClone()
        {
            return new HRMResult
            {
                _assayResults = CesModelHelper.DeepClone(this._assayResults),
            };
        }


        #endregion


        #region serialization and diserialization


        protected HRMResult(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("MeltResult diserialize.");

            int schema = info.GetInt32("schema");
            
            // May be null if the result was saved before its collection was ever read;
            // AssayResults then supplies an empty one.
            _assayResults = info.GetValue<HRMAssayResultCollection>("AssayResults");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);//current schema

            info.AddValue("AssayResults", _assayResults);
        }


        #endregion
    }
}
