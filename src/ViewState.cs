using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class ViewState : ICesModel<ViewState>, ISerializable
    {
        #region members

        private StringProperties _settings;

        #endregion

        #region properties

        public StringProperties Settings
        {
            get
            {
                if (_settings == null)
                {
                    _settings = new StringProperties();
                }
                return _settings;
            }
        }

        #endregion

        #region ctors

        public ViewState()
        { }

        #endregion

        #region Interface

        /// <summary>
        /// 仅比较内容，类型必须一致.
        /// </summary>
        public bool AreEqual(ViewState other)
        {
            if (other == null)
            {
                return false;
            }

            if (!CesModelHelper.AreEqual(_settings, other._settings))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 深拷贝
        /// </summary>
        /// <returns></returns>
        public ViewState DeepClone()
        {
            ViewState newModel = (ViewState)MemberwiseClone();
            newModel._settings = CesModelHelper.DeepClone(_settings);

            return newModel;
        }

        #endregion

        #region ISerializable Members

        private const int schema = 1;

        /// <summary>
        /// 反序列化构造函数
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected ViewState(SerializationInfo info, StreamingContext context)
        {
#if DEBUG
            AppDebuger.Debug.Out("ViewState diserialize.");
#endif

            //跳过编码,不兼容情况下, 如果抛异常将使整个父容器反序列化不出来.
            info.GetInt32("schema");

            _settings = info.GetValue<StringProperties>("Settings");
        }

        /// <summary>
        /// 序列化接口实现.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("Settings", Settings);
        }
        #endregion
    }
}
