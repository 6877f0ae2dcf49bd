namespace Qualero.LineGene.Models
{
    using System.Runtime.Serialization;

    /// <summary>
    /// 质控规则的描述信息
    /// </summary>
    [System.Serializable]
    public class QcRule : ICesModel<QcRule>, ISerializable
    {
        /// <summary>
        /// The model version.
        /// </summary>
        private const int schema = 1;

        /// <summary>
        /// 获取或设置规则Id
        /// </summary>
        public string RuleId { get; set; }

        /// <summary>
        /// 获取或设置规则的值
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// 获取或设置布尔型属性，指定规则是否启用
        /// </summary>
        public bool IsUsed { get; set; }

        /// <summary>
        /// 获取规则的本地化描述
        /// </summary>
        public string Description
        {
            // This reads the description for the current UI language, so the same rule can return
            // different text, or none, as the language changes.
            get { return GetLocalizedDesciption(); }
        }

        /// <summary>
        /// 获取或设置规则值的显示名称
        /// </summary>
        public string DisplayValue
        {
            get
            {
                // A stored override wins. Otherwise the current Value's text is shown, so later
                // changes to Value show through.
                var displayvalue = Properties.Get("DisplayValue");
                return displayvalue ?? Value.ToString();
            }

            set
            {
                // Text equal to Value.ToString() removes the override instead of storing it. With
                // Value 38, setting "38" stores nothing, while "N/A" is kept even if Value later
                // changes. The comparison uses the current culture's number format, so 0.5 may
                // print as "0,5".
                if (value != Value.ToString())
                {
                    Properties.Set("DisplayValue", value);
                }
                else
                {
                    Properties.Set("DisplayValue", null);
                }
            }
        }

        /// <summary>
        /// 获取或设置扩展属性
        /// </summary>
        public StringProperties Properties { get; private set; }

        /// <summary>
        /// 初始化QcRule类的新实例
        /// </summary>
        public QcRule()
        {
            // Properties is never null after construction, so Description and DisplayValue need no
            // null check.
            Properties = new StringProperties();
        }

        /// <summary>
        /// 比较两个质控规则是否相等。
        /// </summary>
        /// <param name="other">另外一个质控规则.</param>
        /// <returns>返回判断结果.</returns>
        public bool AreEqual(QcRule other)
        {
            // The Properties comparison includes every language's description and any DisplayValue
            // override. other must not be null.
            return RuleId == other.RuleId &&
                   Value == other.Value &&
                   IsUsed == other.IsUsed &&
                   Properties.AreEqual(other.Properties);
        }

        /// <summary>
        /// 深度克隆当前对象.
        /// </summary>
        /// <returns>返回克隆后的对象.</returns>
        public QcRule DeepClone()
        {
            // Properties is cloned too, so changing descriptions or the override on the copy
            // leaves the original untouched.
            return new QcRule
                       {
                           RuleId = RuleId,
                           Value = Value,
                           IsUsed = IsUsed,
                           Properties = Properties.DeepClone()
                       };
        }

        //// 序列化部分
        /// <summary>
        /// Initializes a new instance of the QcRule class.
        /// <para>
        /// Special constructor used to deserialize values.
        /// </para>
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        protected QcRule(SerializationInfo info, StreamingContext context)
        {
            var schemaVersion = info.GetInt32("schema");

            RuleId = info.GetString("RuleId");
            Value = info.GetDouble("Value");
            IsUsed = info.GetBoolean("IsUsed");
            // The deserialization constructor does not run the default one, so Properties is
            // exactly what was stored.
            Properties = info.GetValue<StringProperties>("Properties");
        }

        /// <summary>
        /// Called when [serialize].
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("RuleId", RuleId);
            info.AddValue("Value", Value);
            info.AddValue("IsUsed", IsUsed);
            info.AddValue("Properties", Properties);
        }


        /// <summary>
        /// 获取当前规则本地化的描述.
        /// </summary>
        /// <param name="langName">指定使用本地化的语言名称,为null则使用当前UI语言.</param>
        /// <returns>本地化的描述.</returns>
        public string GetLocalizedDesciption(string langName = null)
        {
            // The "Desciption" spelling is part of the keys saved in Properties, so changing it
            // would hide existing descriptions.
            return Properties.Get(GetLocalizedKey("Desciption", langName));
        }

        /// <summary>
        /// 设置最本地化的描述.
        /// </summary>
        /// <param name="desciption">本地化的描述.</param>
        /// <param name="langName">指定使用本地化的语言名称,为null则使用当前UI语言.</param>
        public void SetLocalizedDesciption(string desciption, string langName = null)
        {
            Properties.Set(GetLocalizedKey("Desciption", langName), desciption);
        }

        /// <summary>
        /// 获取本地化属性key.
        /// </summary>
        /// <param name="key">key.</param>
        /// <param name="langName">指定使用本地化的语言名称,为null则使用当前UI语言.</param>
        /// <returns>属性Key.</returns>
        public string GetLocalizedKey(string key, string langName = null)
        {
            // An empty name is treated like null and replaced by the current UI language.
            if (string.IsNullOrEmpty(langName))
            {
                langName = I18nHelper.GetCurrentLangName();
            }

            // With language "xx" and key "Desciption", this gives "xx.Desciption".
            return string.Format("{0}.{1}", langName, key);
        }
    }

    /// <summary>
    /// 质控规则集合
    /// </summary>
    [System.Serializable]
    public class QcRuleCollection : CesCollection<QcRule>, ICesModel<QcRuleCollection>, ISerializable
    {
        /// <summary>
        /// 初始化QcRuleCollection类的新实例
        /// </summary>
        public QcRuleCollection()
        {
        }

        //// 序列化部分
        /// <summary>
        /// Initializes a new instance of the QcRuleCollection class.
        /// <para>
        /// Special constructor used to deserialize values.
        /// </para>
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        protected QcRuleCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// 深度克隆当前对象.
        /// </summary>
        /// <returns>返回克隆后的对象.</returns>
        public QcRuleCollection DeepClone()
        {
            var clone = new QcRuleCollection();
            this.InternalClone(clone);
            return clone;
        }

        /// <summary>
        /// 比较两个质控规则集合.
        /// </summary>
        /// <param name="other">另外一个质控规则集合.</param>
        /// <returns>返回判断结果.</returns>
        public bool AreEqual(QcRuleCollection other)
        {
            return base.InternalEquals(other, null);
        }
    }
}
