namespace Qualero.LineGene.Models
{
    using System.Runtime.Serialization;

    /// <summary>
    /// 负值判定设置
    /// </summary>
    [System.Serializable]
    public class NegativeJudgementSetting : ICesModel<NegativeJudgementSetting>, ISerializable
    {
        /// <summary>
        /// The model version.
        /// </summary>
        private const int schema = 2;

        /// <summary>
        /// 获取或设置参考阳性浓度
        /// </summary>
        public double? ReferenceConcentration { get; set; }

        /// <summary>
        /// 获取或设置参考阳性Ct值
        /// </summary>
        public double? ReferenceCt { get; set; }

        /// <summary>
        /// 获取或设置打印参考值
        /// </summary>
        public string PrintReferenceValue { get; set; }

        /// <summary>
        /// 获取或设置阴性判定方式
        /// </summary>
        public NegativeJudgementTargets Judgement { get; set; }

        /// <summary>
        /// 初始化NegativeJudgementSetting类的新实例
        /// </summary>
        public NegativeJudgementSetting()
        {
        }

        /// <summary>
        /// 初始化NegativeJudgementSetting类的新实例
        /// </summary>
        /// <param name="referenceConcentration">参考阳性浓度</param>
        /// <param name="referenceCt">参考阳性Ct值</param>
        /// <param name="judgement">阴性判定方式</param>
        public NegativeJudgementSetting(double? referenceConcentration, double? referenceCt, NegativeJudgementTargets judgement)
        {
            // PrintReferenceValue is not set here and stays null.
            this.ReferenceConcentration = referenceConcentration;
            this.ReferenceCt = referenceCt;
            this.Judgement = judgement;
        }

        /// <summary>
        /// 确定当前对象和other的值是否相同
        /// </summary>
        /// <param name="other">对比对象</param>
        /// <returns>是否一致</returns>
        public bool AreEqual(NegativeJudgementSetting other)
        {
            // Comparisons on double? are true when both sides are null and false when only one
            // side is. other must not be null.
            return this.ReferenceConcentration == other.ReferenceConcentration &&
                this.ReferenceCt == other.ReferenceCt &&
                this.PrintReferenceValue == other.PrintReferenceValue &&
                this.Judgement == other.Judgement;
        }

        /// <summary>
        /// Clone当前对象
        /// </summary>
        /// <returns>Clone出来的对象</returns>
        public NegativeJudgementSetting DeepClone()
        {
            // Nullable doubles and an enum are copied by value and the string is immutable, so the
            // memberwise copy is independent.
            return (NegativeJudgementSetting)this.MemberwiseClone();
        }

        //// 序列化部分
        /// <summary>
        /// Initializes a new instance of the NegativeJudgementSetting class.
        /// <para>
        /// Special constructor used to deserialize values.
        /// </para>
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        protected NegativeJudgementSetting(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("NegativeJudgementSetting diserialize.");

            // Keys are read by name, so the order of these reads does not matter.
            var schemaVersion = info.GetInt32("schema");
            this.ReferenceConcentration = info.GetValue<double?>("ReferenceConcentration");
            this.ReferenceCt = info.GetValue<double?>("ReferenceCt");
            // Judgement is stored as the enum's byte value. Its numbering must stay stable, and
            // every member must fit in a byte.
            this.Judgement = (NegativeJudgementTargets)info.GetByte("Judgement");

            // Schema 1 files have no PrintReferenceValue key, so it stays null for them.
            if (schemaVersion >= 2)
            {
                this.PrintReferenceValue = info.GetValue<string>("PrintReferenceValue");
            }
        }

        /// <summary>
        /// Serializes this model
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This always writes schema 2 with every key, including null values.
            info.AddValue("schema", schema);
            info.AddValue("ReferenceConcentration", this.ReferenceConcentration);
            info.AddValue("ReferenceCt", this.ReferenceCt);
            info.AddValue("Judgement", (byte)this.Judgement);
            info.AddValue("PrintReferenceValue", this.PrintReferenceValue);
        }
    }
}
