using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 发送给Upper实验开启参数信息
    /// </summary>
    [Serializable]
    public class StartRunUpperNeedInfo : ICesModel<StartRunUpperNeedInfo>, ISerializable
    {
        #region keep

        private const int schema = 1;

        #endregion

        /// <summary>
        /// 实验本体数据
        /// </summary>
        public Experiment Exper { get; set; }

        /// <summary>
        /// 是否播放报警声音
        /// </summary>
        public bool IsAlarmEnabled { get; set; }

        /// <summary>
        /// 警报时间
        /// </summary>
        public int AlarmSeconds { get; set; }

        /// <summary>
        /// 增益系数
        /// </summary>
        public double GainZoom { get; set; }

        /// <summary>
        /// 最大增益
        /// </summary>
        public int MaxGain { get; set; }

        /// <summary>
        /// 增益系数
        /// </summary>
        public int AddGainValuePer3Cycle { get; set; }

        /// <summary>
        /// 串扰系数
        /// </summary>
        public int CrosstalkStartCycleGain { get; set; }

        /// <summary>
        /// 基线
        /// </summary>
        public int BaselineStartCycleGain { get; set; }

        /// <summary>
        /// 增益配置标志
        /// </summary>
        public int CrosstalkFlag { get; set; }

        public StartRunUpperNeedInfo()
        { }

        #region Interface custom

        /// <summary>
        /// 深拷贝当前对象，创建一份和当前对象的数据内容完全一样的另一个对象。
        /// </summary>
        /// <returns></returns>
        public StartRunUpperNeedInfo DeepClone()
        {
            var clone = (StartRunUpperNeedInfo)MemberwiseClone();
            clone.Exper = CesModelHelper.DeepClone(Exper);
            return clone;
        }

        /// <summary>
        /// 仅比较内容，类型必须一致.
        /// </summary>
        public bool AreEqual(StartRunUpperNeedInfo other)
        {
            if (other == null)
            {
                return false;
            }

            if (!CesModelHelper.AreEqual(Exper, other.Exper))
            {
                return false;
            }

            if (IsAlarmEnabled != other.IsAlarmEnabled)
            {
                return false;
            }

            if (AlarmSeconds != other.AlarmSeconds)
            {
                return false;
            }

            if (GainZoom != other.GainZoom)
            {
                return false;
            }

            if (MaxGain != other.MaxGain)
            {
                return false;
            }

            if (AddGainValuePer3Cycle != other.AddGainValuePer3Cycle)
            {
                return false;
            }

            if (CrosstalkStartCycleGain != other.CrosstalkStartCycleGain)
            {
                return false;
            }

            if (BaselineStartCycleGain != other.BaselineStartCycleGain)
            {
                return false;
            }

            if (CrosstalkFlag != other.CrosstalkFlag)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// 反序列化构造函数
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected StartRunUpperNeedInfo(SerializationInfo info, StreamingContext context)
        {
#if DEBUG
            AppDebuger.Debug.Out("StartRunUpperNeedInfo diserialize.");
#endif
            //跳过编码,不兼容情况下, 如果抛异常将使整个父容器反序列化不出来.
            info.GetInt32("schema");

            //保持与GetObjectData一致
            Exper = info.GetValue<Experiment>("exper");
            IsAlarmEnabled = info.GetValue<bool>("IsAlarmEnabled");
            AlarmSeconds = info.GetValue<int>("AlarmSeconds");
            GainZoom = info.GetValue<double>("GainZoom");
            MaxGain = info.GetValue<int>("MaxGain");
            AddGainValuePer3Cycle = info.GetValue<int>("AddGainValuePer3Cycle");
            CrosstalkStartCycleGain = info.GetValue<int>("CrosstalkStartCycleGain");
            BaselineStartCycleGain = info.GetValue<int>("BaselineStartCycleGain");
            CrosstalkFlag = info.GetValue<int>("CrosstalkFlag");
        }

        /// <summary>
        /// 序列化接口实现.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            //保持与new(SerializationInfo info, StreamingContext context)一致

            info.AddValue("exper", Exper);
            info.AddValue("IsAlarmEnabled", IsAlarmEnabled);
            info.AddValue("AlarmSeconds", AlarmSeconds);
            info.AddValue("GainZoom", GainZoom);
            info.AddValue("MaxGain", MaxGain);
            info.AddValue("AddGainValuePer3Cycle", AddGainValuePer3Cycle);
            info.AddValue("CrosstalkStartCycleGain", CrosstalkStartCycleGain);
            info.AddValue("BaselineStartCycleGain", BaselineStartCycleGain);
            info.AddValue("CrosstalkFlag", CrosstalkFlag);

        }

        #endregion
    }
}
