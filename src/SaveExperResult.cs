using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class SaveExperResult : ICesModel<SaveExperResult>, ISerializable
    {
        #region properties

        private const int schema = 1;

        /// <summary>
        /// 实验实体的定义
        /// </summary>
        public Experiment Exper { get; set; }

        /// <summary>
        /// 失败拷贝到本地的路径
        /// </summary>
        public string FailPath { get; set; }

        #endregion

        #region ctors

        public SaveExperResult()
        { }

        #endregion

        #region Interface custom

        /// <summary>
        /// 深拷贝当前对象，创建一份和当前对象的数据内容完全一样的另一个对象。
        /// </summary>
        /// <returns></returns>
        public SaveExperResult DeepClone()
        {
            var clone = (SaveExperResult)MemberwiseClone();
            clone.Exper = CesModelHelper.DeepClone(Exper);
            return clone;
        }

        /// <summary>
        /// 仅比较内容，类型必须一致.
        /// </summary>
        public bool AreEqual(SaveExperResult other)
        {
            if (other == null)
            {
                return false;
            }

            if (!CesModelHelper.AreEqual(Exper, other.Exper))
            {
                return false;
            }

            if (FailPath != other.FailPath)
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
        protected SaveExperResult(SerializationInfo info, StreamingContext context)
            : this()
        {
#if DEBUG
            AppDebuger.Debug.Out("UserInfo diserialize.");
#endif
            //跳过编码,不兼容情况下, 如果抛异常将使整个父容器反序列化不出来.
            info.GetInt32("schema");

            //保持与GetObjectData一致
            Exper = (Experiment)info.GetValue("Exper", typeof(Experiment));
            FailPath = (string)info.GetValue("FailPath", typeof(string));

        }

        /// <summary>
        /// 序列化接口实现.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Exper", Exper);
            info.AddValue("FailPath", FailPath);

        }
        #endregion
    }
}
