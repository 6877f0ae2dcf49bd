using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class TemplateInfo : ICesModel<TemplateInfo>, ISerializable
    {
        #region properties

        /// <summary>
        /// 模板编码
        /// </summary>
        public int TemplateID { get; set; }

        /// <summary>
        /// 模板类别:实验类型
        /// </summary>
        public string TemplateCategory { get; set; }

        /// <summary>
        /// 模板名称
        /// </summary>
        public string TemplateName { get; set; }

        /// <summary>
        /// 模板本身内容
        /// </summary>
        public string TemplateFullPath { get; set; }

        /// <summary>
        /// 创建用户编码
        /// </summary>
        public int CreateUserID { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 修改用户编码
        /// </summary>
        public int UpdateUserID { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// 实验孔类型 Holl32 = 32,Holl64 = 64,Holl96 = 96
        /// </summary>
        public int PlateType { get; set; }

        /// <summary>
        /// 创建用户姓名
        /// </summary>
        public string CreateUserName { get; set; }

        /// <summary>
        /// 更新用户姓名
        /// </summary>
        public string UpdateUserName { get; set; }

        #endregion

        #region ctors

        public TemplateInfo()
        { }

        #endregion

        #region Interface

        /// <summary>
        /// 深拷贝
        /// </summary>
        /// <returns></returns>
        public TemplateInfo DeepClone()
        {
            return (TemplateInfo)MemberwiseClone();
        }

        /// <summary>
        /// 内容比较
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool AreEqual(TemplateInfo other)
        {
            if (other == null)
            {
                return false;
            }

            if (TemplateID != other.TemplateID)
            {
                return false;
            }

            if (TemplateCategory != other.TemplateCategory)
            {
                return false;
            }

            if (TemplateName != other.TemplateName)
            {
                return false;
            }

            if (TemplateFullPath != other.TemplateFullPath)
            {
                return false;
            }

            if (CreateUserID != other.CreateUserID)
            {
                return false;
            }

            if (CreateUserName != other.CreateUserName)
            {
                return false;
            }

            if (CreateTime != other.CreateTime)
            {
                return false;
            }

            if (UpdateUserID != other.UpdateUserID)
            {
                return false;
            }

            if (UpdateUserName != other.UpdateUserName)
            {
                return false;
            }

            if (UpdateTime != other.UpdateTime)
            {
                return false;
            }

            if (PlateType != other.PlateType)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region ISerializable Members

        private const int schema = 2;

        /// <summary>
        /// 反序列化构造函数
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected TemplateInfo(SerializationInfo info, StreamingContext context)
        {
#if DEBUG
            AppDebuger.Debug.Out("TemplateInfo diserialize.");
#endif
            //跳过编码,不兼容情况下, 如果抛异常将使整个父容器反序列化不出来.
            info.GetInt32("schema");

            //保持与GetObjectData一致
            TemplateID = info.GetInt32("TemplateID");
            TemplateCategory = (string)info.GetValue("TemplateCategory", typeof(string));
            TemplateName = (string)info.GetValue("TemplateName", typeof(string));
            TemplateFullPath = (string)info.GetValue("TemplateFullPath", typeof(string));
            CreateUserID = info.GetInt32("CreateUserID");
            CreateUserName = (string)info.GetValue("CreateUserName", typeof(string));
            CreateTime = (DateTime)info.GetValue("CreateTime", typeof(DateTime));
            UpdateUserID = info.GetInt32("UpdateUserID");
            UpdateUserName = (string)info.GetValue("UpdateUserName", typeof(string));
            UpdateTime = (DateTime)info.GetValue("UpdateTime", typeof(DateTime));
            PlateType = info.GetInt32("PlateType");
        }

        /// <summary>
        /// 序列化接口实现.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("TemplateID", TemplateID);
            info.AddValue("TemplateCategory", TemplateCategory);
            info.AddValue("TemplateName", TemplateName);
            info.AddValue("TemplateFullPath", TemplateFullPath);
            info.AddValue("CreateUserID", CreateUserID);
            info.AddValue("CreateUserName", CreateUserName);
            info.AddValue("CreateTime", CreateTime);
            info.AddValue("UpdateUserID", UpdateUserID);
            info.AddValue("UpdateUserName", UpdateUserName);
            info.AddValue("UpdateTime", UpdateTime);
            info.AddValue("PlateType", PlateType);
        }
        #endregion
    }

}
