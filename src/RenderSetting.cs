/*
 * Holds the foreground and background colour used to draw a sample. Equality normally compares the
 * two colours by ARGB value, but a static comparer, once assigned, replaces that test for every
 * instance. Serialization writes a schema number and both colours under fixed keys.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing;

namespace Qualero.LineGene.Models
{
	/// <summary>
	/// 样品显示设置
	/// </summary>
    [Serializable]
    public class RenderSetting : ICesModel<RenderSetting>, ISerializable
    {
		/// <summary>
		/// 本类实例是否相等比较器
		/// </summary>
		public static Func<RenderSetting, RenderSetting, bool> EqualsComparer;

		/// <summary>
		/// 内部数据模型当前版本
		/// </summary>
		/// <remarks>提升规则
		/// 字段或属性的类型或名字 变更、字段或属性的 增加或删除或序列号修改
		/// </remarks>
		private const int schema = 1;

		/// <summary>
		/// 显示颜色
		/// </summary>
		public Color ForeColor { get; set; }

		/// <summary>
		/// 显示颜色
		/// </summary>
		public Color BackColor { get; set; }

		/// <summary>
        /// 构造本类
        /// </summary>
        public RenderSetting()
        {

        }

        #region ICloneable Members

        /// <summary>
        /// 比较是否相等
        /// </summary>
        /// <param name="other">比较实例</param>
        /// <returns>实例内容相同，则返回true；否则返回false</returns>
        public bool AreEqual(RenderSetting other)
        {
			// EqualsComparer is static, so assigning it changes how every RenderSetting compares.
			// It receives other as given, including null.
			if (EqualsComparer != null)
			{
				return EqualsComparer(this, other);
			}

            // Comparing ToArgb ignores colour names: Color.Red and Color.FromArgb(255, 0, 0) both
            // give 0xFFFF0000 and count as equal.
            if (this.ForeColor.ToArgb() != other.ForeColor.ToArgb())
            {
                return false;
            }
            if (this.BackColor.ToArgb() != other.BackColor.ToArgb())
            {
                return false;
            }
            return true;
			
        }

        /// <summary>
        /// 深度克隆
        /// </summary>
        /// <returns>克隆新实例</returns>
        public RenderSetting DeepClone()
        {
            // Color is a struct, so plain assignment already gives the clone its own values.
            return new RenderSetting()
            {
                ForeColor = this.ForeColor,
                BackColor = this.BackColor,
            };
        }

        #endregion

		#region ISerializable Members

		/// <summary>
		/// 反序列化构造函数
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected RenderSetting(SerializationInfo info, StreamingContext context)
		{
			AppDebuger.Debug.Out("RenderSetting diserialize.");

			int modelSchema = info.GetInt32("schema");

			// Both colours are read back under the key names written in GetObjectData, so the two
			// sides must be renamed together.
			this.ForeColor = info.GetValue<Color>("ForeColor");
			this.BackColor = info.GetValue<Color>("BackColor");
		}

		/// <summary>
		/// 序列化（虚方法）
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
			Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("schema", schema);

			info.AddValue("ForeColor", this.ForeColor);
			info.AddValue("BackColor", this.BackColor);
		}

		#endregion
	}


}
