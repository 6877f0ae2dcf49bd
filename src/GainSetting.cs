/*
 * Holds six gain control parameters, with value comparison, cloning and ISerializable support. A
 * new instance has every parameter at zero, and SetDefaultGain fills in working values. The
 * properties are simple wrappers over backing fields. AreEqual, DeepClone, GetObjectData and the
 * serialization constructor each cover the same six values.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 增益配置参数
    /// </summary>
    [Serializable]
    public class GainSetting : ICesModel<GainSetting>, ISerializable
    {
        /// <summary>
        /// 增益放大系数
        /// </summary>
        private double _gainZoom = 0;
        /// <summary>
        /// A double multiplier that AreEqual compares with exact equality, so values that differ
        /// only by rounding error are unequal.
        /// </summary>
        public double GainZoom
        {
            get { return _gainZoom; }
            set { _gainZoom = value; }

        }
        /// <summary>
        /// 串色矫正标志，0代表矫正，1代表不矫正
        /// </summary>
        private int _crosstalkFlag = 0;
        /// <summary>
        /// Per the field comment, 0 means correct and 1 means do not correct. The setter accepts
        /// any int and applies no range.
        /// </summary>
        public int CrosstalkFlag
        {
            get { return _crosstalkFlag; }
            set { _crosstalkFlag = value; }

        }
        /// <summary>
        /// 非串色通道之问循环增益
        /// </summary>
        private int _addGainValuePer3Cycle = 0;
        public int AddGainValuePer3Cycle
        {
            get { return _addGainValuePer3Cycle; }
            set { _addGainValuePer3Cycle = value; }
        }

        /// <summary>
        /// 串色通道启动循环增益
        /// </summary>
        private int _crosstalkStartCycleGain = 0;
        public int CrosstalkStartCycleGain
        {
            get { return _crosstalkStartCycleGain; }
            set { _crosstalkStartCycleGain = value; }


        }
        /// <summary>
        /// 非串色通道起始黑信号循环增益
        /// </summary>
        private int _baselineStartCycleGain = 0;
        public int BaselineStartCycleGain
        {
            get { return _baselineStartCycleGain; }
            set { _baselineStartCycleGain = value; }
        }
        /// <summary>
        /// 全通道最大增益循环
        /// </summary>
        private int _maxGainNum = 0;
        public int MaxGainNum
        {
            get { return _maxGainNum; }
            set { _maxGainNum = value; }
        }
        /// <summary>
        /// 设置默认增益参数
        /// </summary>
        public void SetDefaultGain()
        {
            // Overwrites all six values, so calling it after loading replaces any loaded settings.
            // These literals are the only default values given in this type.
            GainZoom =1.21;
            CrosstalkFlag = 0;
            AddGainValuePer3Cycle =2;
            CrosstalkStartCycleGain = 46;
            BaselineStartCycleGain = 30;
            MaxGainNum = 20;
        }

        #region ctor
        /// <summary>
        /// Leaves every parameter at 0, unlike SetDefaultGain.
        /// </summary>
        public GainSetting()
        {

        }
        #endregion

        #region ICesModel<GainSetting> 成员

        /// <summary>
        /// Returns false at the first differing field; all six must match for true.
        /// </summary>
        public bool AreEqual(GainSetting other)
        {
            if (GainZoom != other.GainZoom)
                return false;
            if (CrosstalkFlag != other.CrosstalkFlag)
                return false;
            if (AddGainValuePer3Cycle != other.AddGainValuePer3Cycle)
                return false;
            if (CrosstalkStartCycleGain != other.CrosstalkStartCycleGain)
                return false;
            if (BaselineStartCycleGain != other.BaselineStartCycleGain)
                return false;
            if (MaxGainNum != other.MaxGainNum)
                return false;
            return true;
        }

        /// <summary>
        /// All fields are value types, so this copy through the object initializer is a fully
        /// independent clone.
        /// </summary>
        public GainSetting DeepClone()
        {
            return new GainSetting()
            {
                GainZoom = this.GainZoom,
                CrosstalkFlag = this.CrosstalkFlag,
                AddGainValuePer3Cycle = this.AddGainValuePer3Cycle,
                CrosstalkStartCycleGain = this.CrosstalkStartCycleGain,
                BaselineStartCycleGain = this.BaselineStartCycleGain,
                MaxGainNum = this.MaxGainNum
            };
        }

        #endregion
        #region ISerializable Members
        /// <summary>
        /// Written with the values; the reading constructor ignores it, so no stored layout is
        /// handled differently from another.
        /// </summary>
        private const int schema = 3;
        /// <summary>
        /// Reads with typed getters such as GetDouble and GetInt32, which convert the stored value
        /// to that type. The keys must match those written in GetObjectData.
        /// </summary>
        protected GainSetting(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("RawFlrData diserialize.");
            info.GetInt32("schema");
            GainZoom = info.GetDouble("GainZoom");
            CrosstalkFlag = info.GetInt32("CrosstalkFlag");
            AddGainValuePer3Cycle = info.GetInt32("AddGainValuePer3Cycle");
            CrosstalkStartCycleGain = info.GetInt32("CrosstalkStartCycleGain");
            BaselineStartCycleGain = info.GetInt32("BaselineStartCycleGain");
            MaxGainNum = info.GetInt32("MaxGainNum");
        }

        /// <summary>
        /// Virtual, so a derived type can override it to write extra entries.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("GainZoom", this.GainZoom);
            info.AddValue("CrosstalkFlag", this.CrosstalkFlag);
            info.AddValue("AddGainValuePer3Cycle", this.AddGainValuePer3Cycle);
            info.AddValue("CrosstalkStartCycleGain", this.CrosstalkStartCycleGain);
            info.AddValue("BaselineStartCycleGain", this.BaselineStartCycleGain);
            info.AddValue("MaxGainNum", this.MaxGainNum);
        }
        #endregion
    }
}
