/*
 * Holds everything analysed for one reaction: CT data, melt data, the analysis setting, its
 * result, a QC setting and a flag asking for another analysis. CtData, MeltData and Result create
 * an empty object on first read, while Setting and QcSetting stay null until assigned. AreEqual,
 * DeepClone and GetObjectData work on the backing fields, so none of them triggers that lazy
 * creation. Serialization is versioned by a schema number, and the deserializing constructor reads
 * the newer keys only when the stored schema is high enough.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 反应中全部分析信息（包含CT信息和Melt信息）
    /// </summary>
    [Serializable]
    public class AnalysisInfo : ICesModel<AnalysisInfo>, ISerializable
    {
        /// <summary>
        /// Backing field for CtData; it stays null until first read or assignment, and is
        /// serialized as null if never touched.
        /// </summary>
        private AnalysisData _ctData;
        private AnalysisData _meltData;
        private AnalysisSetting _setting;
        private AnalysisResult _result;


        #region properties 

        /// <summary>
        /// The getter never returns null: a null field, including one restored as null from a
        /// stream, is replaced with a new empty AnalysisData.
        /// </summary>
        public AnalysisData CtData
        {
            get
            {
                if (_ctData == null)
                {
                    _ctData = new AnalysisData();
                }
                return _ctData;
            }
            set 
            {
                _ctData = value;
            }
        }

        public AnalysisData MeltData
        {
            get 
            {
                if (_meltData == null)
                {
                    _meltData = new AnalysisData();
                }
                return _meltData; 
            }
            set
            {
                _meltData = value;
            }
        }

        public AnalysisSetting Setting
        {
            get { return _setting; }
            set { _setting = value; }
        }

        public AnalysisResult Result
        {
            get
            {
                if (_result == null)
                {
                    _result = new AnalysisResult();
                }
                return _result;
            }
            set
            {
                _result = value;
            }
        }

        public QcSetting QcSetting { get; set; }

        #endregion

        #region fields

        /// <summary>
        /// Compared first in AreEqual and stored from schema 2 on; streams written with schema 1
        /// leave it false.
        /// </summary>
        public bool IsNeedAnalyzeAgain { get; set; }


        #endregion

        public AnalysisInfo()
        {
        }

        #region implements methods


        /// <summary>
        /// Compares the flag, then each part in a fixed order, returning false at the first
        /// mismatch; the Debug.Out traces show which part was being compared. Backing fields are
        /// passed rather than properties, so an untouched part is compared as null instead of being
        /// created by its getter.
        /// </summary>
        public bool AreEqual(AnalysisInfo other)
        {
            if (this.IsNeedAnalyzeAgain != other.IsNeedAnalyzeAgain)
            {
                return false;
            }

            AppDebuger.Debug.Out("AnalysisInfo.AreEqual.CtData");
            if (!CesModelHelper.AreEqual(_ctData, other._ctData))
            {
                return false;
            }

            AppDebuger.Debug.Out("AnalysisInfo.AreEqual.MeltData");
            if (!CesModelHelper.AreEqual(_meltData, other._meltData))
            {
                return false;
            }

            AppDebuger.Debug.Out("AnalysisInfo.AreEqual.Setting");
            if (!CesModelHelper.AreEqual(_setting, other._setting))
            {
                return false;
            }

            AppDebuger.Debug.Out("AnalysisInfo.AreEqual.Result");
            if (!CesModelHelper.AreEqual(_result, other._result))
            {
                return false;
            }

            if (!CesModelHelper.AreEqual(this.QcSetting, other.QcSetting))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the copy from the fields, so a part never created here stays null in the clone as
        /// well.
        /// </summary>
        public AnalysisInfo DeepClone()
        {
            return new AnalysisInfo
                 {
                     IsNeedAnalyzeAgain = this.IsNeedAnalyzeAgain,
                     _ctData = CesModelHelper.DeepClone(_ctData),
                     _meltData = CesModelHelper.DeepClone(_meltData),
                     _setting = CesModelHelper.DeepClone(_setting),
                     _result = CesModelHelper.DeepClone(_result),
                     QcSetting = CesModelHelper.DeepClone(this.QcSetting),
                 };
        }

        #endregion


        #region serialization and diserialization


        /// <summary>
        /// Version written into every stream; the deserializing constructor decides which keys to
        /// read by comparing against the stored value.
        /// </summary>
        private const int schema = 3;//current schema

        protected AnalysisInfo(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("AnalysisInfo diserialize.");

            // This local shadows the constant and holds the version of the stream being read; for
            // example a schema 2 stream yields IsNeedAnalyzeAgain but no QcSetting, which then
            // stays null.
            int schema = info.GetInt32("schema");
            if (schema > 1)
            {
                this.IsNeedAnalyzeAgain = info.GetBoolean("IsNeedAnalyzeAgain");
            }

            _ctData = info.GetValue<AnalysisData>("CtData");
            _meltData = info.GetValue<AnalysisData>("MeltData");
            _setting = info.GetValue<AnalysisSetting>("Setting");
            _result = info.GetValue<AnalysisResult>("Result");
            if (schema >= 3)
            {
                this.QcSetting = info.GetValue<QcSetting>("QcSetting");
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);//current schema
            info.AddValue("IsNeedAnalyzeAgain", this.IsNeedAnalyzeAgain);
            info.AddValue("CtData", _ctData);
            info.AddValue("MeltData", _meltData);
            info.AddValue("Setting", _setting);
            info.AddValue("Result", _result);
            info.AddValue("QcSetting", this.QcSetting);
        }


        #endregion
    }
}
