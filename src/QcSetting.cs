namespace Qualero.LineGene.Models
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// 质控模型
    /// </summary>
    [Serializable]
    public class QcSetting : ICesModel<QcSetting>, ISerializable
    {
        /// <summary>
        /// 质控规则
        /// </summary>
        private QcRuleCollection _rules;

        /// <summary>
        /// The model version.
        /// </summary>
        private const int schema = 1;

        /// <summary>
        /// 冻结状态
        /// </summary>
        public bool IsFrozen { get; private set; }

        /// <summary>
        /// 冻结
        /// </summary>
        public void Freeze()
        {
            // This freezes only the collection currently held. If none exists, the getter creates
            // an empty one first.
            IsFrozen = true;
            Rules.Freeze();
        }

        /// <summary>
        /// 解冻
        /// </summary>
        public void Unfreeze()
        {
            IsFrozen = false;
            Rules.Unfreeze();
        }

        /// <summary>
        /// 检查冻结状态
        /// </summary>
        protected virtual void CheckFrozenState()
        {
            if (IsFrozen)
            {
                throw new Exception("Collection has been frozen.");
            }
        }

        /// <summary>
        /// 获取或设置质控规则
        /// </summary>
        public QcRuleCollection Rules
        {
            // Reading never checks the frozen state; only replacing the collection does.
            get { return _rules ?? (_rules = new QcRuleCollection()); }

            set
            {
                // This throws while frozen, so Unfreeze must come before a new collection is
                // assigned.
                CheckFrozenState();
                _rules = value;
            }
        }

        /// <summary>
        /// 初始化QcSetting类的新实例
        /// </summary>
        public QcSetting()
        {
        }

        /// <summary>
        /// 确定当前对象和other的值是否相同
        /// </summary>
        /// <param name="other">对比对象</param>
        /// <returns>是否相同</returns>
        public bool AreEqual(QcSetting other)
        {
            return CesModelHelper.AreEqual(Rules, other.Rules);
        }

        /// <summary>
        /// Clone当前对象
        /// </summary>
        /// <returns>Clone出来的对象</returns>
        public QcSetting DeepClone()
        {
            // IsFrozen is neither cloned nor serialized, so a clone or a loaded setting always
            // starts unfrozen.
            return new QcSetting
            {
                Rules = CesModelHelper.DeepClone(Rules),
            };
        }

        /// <summary>
        /// Initializes a new instance of the QcSetting class.
        /// <para>
        /// Special constructor used to deserialize values.
        /// </para>
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        protected QcSetting(SerializationInfo info, StreamingContext context)
        {
            var schemaVersion = info.GetInt32("schema");

            // This goes through the setter, but IsFrozen is still false here, so the frozen check
            // cannot fail.
            Rules = info.GetValue<QcRuleCollection>("Rules");
        }

        /// <summary>
        /// Serializes this model
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("Rules", Rules);
        }
    }
}
