/*
 * Holds one channel's assay result for a report (value, reference, conclusion, print flag and
 * title) and persists it through custom ISerializable code keyed by a schema number. GetObjectData
 * always writes every field in the current layout, schema 5. The deserializing constructor
 * branches on the stored schema to read older layouts, renaming legacy keys and turning a text
 * conclusion into the enum. AreEqual and DeepClone let it act as an ICesModel value.
 */
namespace Qualero.LineGene.Models
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// 检测结果项
    /// </summary>
    [Serializable]
    public class AqReportAssayItem : ICesModel<AqReportAssayItem>, ISerializable
    {
        /// <summary>
        /// The model version.
        /// </summary>
        private const int schema = 5;

        /// <summary>
        /// 获取或设置项目索引
        /// </summary>
        public byte ChannelIndex { get; set; }

        /// <summary>
        /// 是否参与打印
        /// </summary>
        public bool IsPrinted { get; set; }

        /// <summary>
        /// 获取或设置检测结果的浓度
        /// </summary>
        public double DetectResult { get; set; }

        /// <summary>
        /// 获取或设置参考值
        /// </summary>
        public double ReferenceValue { get; set; }

        /// <summary>
        /// 打印参考值
        /// </summary>
        public string PrintReferenceValue { get; set; }

        /// <summary>
        /// 获取或设置检测结果是否用CT值判定
        /// </summary>
        public bool IsJudgeByCt { get; set; }

        /// <summary>
        /// 获取或设置检测结果的结论
        /// </summary>
        public AqResultConclusion Conclusion { get; set; }

        /// <summary>
        /// 自定义标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 初始化AqReportAssayItem类的新实例
        /// </summary>
        public AqReportAssayItem()
        {
        }

        /// <summary>
        /// 确定当前对象和other的值是否相同
        /// </summary>
        /// <param name="other">对比对象</param>
        /// <returns>是否一致</returns>
        public bool AreEqual(AqReportAssayItem other)
        {
            // Compares every persisted property, so a new property must be added here as well as
            // to GetObjectData and the deserializing constructor; the doubles use exact equality.
            return this.ChannelIndex == other.ChannelIndex &&
                   this.DetectResult == other.DetectResult &&
                   this.ReferenceValue == other.ReferenceValue &&
                   this.PrintReferenceValue == other.PrintReferenceValue &&
                   this.Conclusion == other.Conclusion &&
                   this.IsPrinted == other.IsPrinted &&
                   this.IsJudgeByCt == other.IsJudgeByCt &&
                   Title == other.Title;
        }

        /// <summary>
        /// 克隆当前对象
        /// </summary>
        /// <returns>克隆对象</returns>
        public AqReportAssayItem DeepClone()
        {
            // A shallow copy is a full copy here because every property is a value type, an enum
            // or an immutable string.
            return (AqReportAssayItem)MemberwiseClone();
        }

        //// 序列化部分
        /// <summary>
        /// Initializes a new instance of the AqReportAssayItem class.
        /// <para>
        /// Special constructor used to deserialize values.
        /// </para>
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        protected AqReportAssayItem(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("AqReportAssayItem diserialize.");

            // The schema number decides which keys exist in the stream, and SerializationInfo
            // throws for a missing key, so each field added in a later schema is guarded by a
            // version test below.
            var schemaVersion = info.GetInt32("schema");

            this.ChannelIndex = info.GetByte("ChannelIndex");
            this.IsPrinted = info.GetBoolean("IsPrinted");
            if (schemaVersion > 1)
            {
                DetectResult = info.GetDouble("DetectResult");
                ReferenceValue = info.GetDouble("ReferenceValue");
                IsJudgeByCt = info.GetBoolean("IsJudgeByCt");
            }
            else
            {
                // Schema 1 stored the same two numbers under older key names; IsJudgeByCt did not
                // exist then and stays false.
                DetectResult = info.GetDouble("DetectConcentration");
                ReferenceValue = info.GetDouble("ReferenceConcentration");
            }

            if (schemaVersion > 2)
            {
                // From schema 3 on the conclusion is the enum value stored as a byte, matching the
                // cast written by GetObjectData.
                this.Conclusion = (AqResultConclusion)info.GetByte("Conclusion");
            }
            else
            {
                var conclusion = info.GetString("Conclusion");
                if (string.IsNullOrEmpty(conclusion))
                {
                    this.Conclusion = AqResultConclusion.Unknown;
                }
                else
                {
                    // Older files kept the conclusion as text: text containing Negative or the
                    // Chinese 阴性 maps to Negative, and every other non-empty text maps to
                    // Positive, so "Invalid" also becomes Positive.
                    if (conclusion.IndexOf("Negative") >= 0 || conclusion.IndexOf("阴性") >= 0)
                    {
                        this.Conclusion = AqResultConclusion.Negative;
                    }
                    else
                    {
                        this.Conclusion = AqResultConclusion.Positive;
                    }
                }
            }

            // PrintReferenceValue exists from schema 4 and Title from schema 5; older files leave
            // them null.
            if (schemaVersion > 3)
            {
                PrintReferenceValue = info.GetString("PrintReferenceValue");
            }

            if (schemaVersion >= 5)
            {
                Title = info.GetString("Title");
            }
        }

        /// <summary>
        /// Serializes this model
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Always writes the current schema number and all eight properties, so a file saved
            // here is read by the newest branch of every version test above; raising schema needs
            // a matching guarded read.
            info.AddValue("schema", schema);

            info.AddValue("ChannelIndex", this.ChannelIndex);
            info.AddValue("DetectResult", this.DetectResult);
            info.AddValue("ReferenceValue", this.ReferenceValue);
            info.AddValue("Conclusion", (byte)this.Conclusion);
            info.AddValue("IsPrinted", this.IsPrinted);
            info.AddValue("IsJudgeByCt", this.IsJudgeByCt);
            info.AddValue("PrintReferenceValue", this.PrintReferenceValue);
            info.AddValue("Title", this.Title);
        }
    }
}
