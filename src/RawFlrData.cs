/*
 * Stores the fluorescence readings of one acquisition, identified by stage index, cycle index and
 * temperature. Raw and corrected intensities are held as jagged arrays, indexed first by scan
 * within the step and then by channel. Serialization flattens those arrays to double[,] and writes
 * a schema number, which the deserialization constructor reads to fill in values that older
 * layouts lacked. RawFlrDataCollection holds many such records and hands cloning and comparison to
 * its base collection.
 */
using System;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
	/// <summary>
	/// 指定步骤荧光数据
	/// </summary>
    [Serializable]
    public class RawFlrData : ICesModel<RawFlrData>, ISerializable
    {
		/// <summary>
		/// 内部数据模型当前版本
		/// </summary>
		/// <remarks>提升规则
		/// 字段或属性的类型或名字 变更、字段或属性的 增加或删除或序列号修改
		/// </remarks>
		private const int schema = 5;


		/// <summary>
		/// 获取或设置本次采集的阶段索引
		/// </summary>
		public byte StageIndex
		{
			get;
			set;
		}

		/// <summary>
		/// 获取或设置本次采集的循环索引
		/// </summary>
        public int CycleIndex
		{
			get;
			set;
		}

		/// <summary>
		/// 获取或设置本次采集时的温度
		/// </summary>
		public double Temp
		{
			get;
			set;
		}

		/// <summary>
		/// 获取或设置原始荧光值 
        /// 一维：指定步骤步骤内部扫描索引
        /// 二维：{最朝荧光, 普通荧光1, 普通荧光2, 普通荧光3, 普通荧光4, 普通荧光5, 普通荧光6}
		/// </summary>
        public double[][] RawIntensities
		{
			get;
			set;
		}

		/// <summary>
		/// 获取或设置校正过的荧光值
		/// 一维：指定步骤步骤内部扫描索引
		/// 二维：{最朝荧光, 普通荧光1, 普通荧光2, 普通荧光3, 普通荧光4, 普通荧光5, 普通荧光6}
		/// </summary>
		public double[][] Intensities
		{
			get;
			set;
		}

        /// <summary>
        /// 采集过程中每一步的荧光数据
        /// </summary>
        public ScanedIntensitiesInfoCollection AllStepIntensities
        {
            get;
            set;
        }

        /// <summary>
        /// 每个通道是否已经校正
        /// </summary>
        public bool[] IsCalibrated
        {
            get;
            set;
        }

        public RawFlrData()
        {

        }

        /// <summary>
        /// 每个通道的温度
        /// </summary>
        public double[] ChannelTemp
        {
            get;
            set;
        }

        /// <summary>
        /// 根据指定的索引获得对应的温度
        /// </summary>
        /// <param name="index">索引</param>
        /// <returns>对应温度</returns>
        public double getChannelTemp(int index)
        {
            // This is a plain array lookup: an index outside ChannelTemp, or a ChannelTemp that
            // was never set, throws.
            return ChannelTemp[index];
        }

        /// <summary>
        /// 比较它跟另一个实例的值是否相等
        /// </summary>
        /// <param name="other">比较实例</param>
        /// <returns>本实例内容跟参数实例相同，则返回true，否则返回false</returns>
        public bool AreEqual(RawFlrData other)
        {
            // Only StageIndex, CycleIndex, Temp, IsCalibrated and Intensities take part, so
            // RawIntensities, ChannelTemp and AllStepIntensities may differ between instances
            // reported equal. Temp is compared exactly as a double.
            if (this.StageIndex != other.StageIndex)
            {
                return false;
            }
            if (this.CycleIndex != other.CycleIndex)
            {
                return false;
            }
            if (this.Temp != other.Temp)
            {
                return false;
            }
            if (!this.IsCalibrated.AreEqual<bool>(other.IsCalibrated))
            {
                return false;
            }
            if (!this.Intensities.AreEqual<double>(other.Intensities))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 克隆本实例
        /// </summary>
        /// <returns>克隆出来的新实例</returns>
        public RawFlrData DeepClone()
        {
            // Each array goes through its own DeepClone extension and AllStepIntensities through
            // CesModelHelper.DeepClone, rather than the copy sharing this instance's references.
            var ret = new RawFlrData()
            {
                StageIndex = this.StageIndex,
                CycleIndex = this.CycleIndex,
                Temp = this.Temp,
                Intensities = this.Intensities.DeepClone(),
                RawIntensities = this.RawIntensities.DeepClone(),
                IsCalibrated = this.IsCalibrated.DeepClone(),
                ChannelTemp = this.ChannelTemp.DeepClone(),
                AllStepIntensities = CesModelHelper.DeepClone(this.AllStepIntensities)
            };
            return ret;
        }

		#region ISerializable Members

		/// <summary>
		/// 反序列化构造函数
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected RawFlrData(SerializationInfo info, StreamingContext context)
		{
			AppDebuger.Debug.Out("RawFlrData diserialize.");

			int modelSchema = info.GetInt32("schema");

			this.StageIndex = info.GetByte("StageIndex");
            this.CycleIndex = info.GetInt32("CycleIndex");
			this.Temp = info.GetDouble("Temp");
            // Intensities is stored as a double[,] (see GetObjectData), and Convert2 turns it back
            // into the jagged shape the property exposes.
            this.Intensities = info.GetValue<double[,]>("Intensities").Convert2<double>();

			// Layouts before schema 3 had no raw values, so RawIntensities starts as a copy of the
			// corrected ones; schema-2 data therefore yields identical RawIntensities and
			// Intensities.
			if (modelSchema < 3)
			{
				this.RawIntensities = this.Intensities.DeepClone();
			}
			else
			{
				this.RawIntensities = info.GetValue<double[,]>("RawIntensities").Convert2<double>();
			}

			// IsCalibrated is read only from schema 4 on; for schema 3 or lower it stays null.
			if (modelSchema > 3)
			{
				this.IsCalibrated = info.GetValue<bool[]>("IsCalibrated");	//有索引的属性,反序列化固定为"xxx[]"类型
			}

			if (modelSchema > 4)
			{
				this.ChannelTemp = info.GetValue<double[]>("ChannelTemp");
			}
			else
			{
				// Before schema 5 there was one temperature per record, so every channel gets
				// Temp: with Temp 60.0, each of the AppConsts.ChannelCount entries becomes 60.0.
				this.ChannelTemp = new double[AppConsts.ChannelCount];
				for (int i = 0; i < AppConsts.ChannelCount; i++)
				{
					this.ChannelTemp[i] = this.Temp;
				}
			}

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
			// AllStepIntensities is not written, so it lives only in memory and is null after
			// deserialization. Adding a key here calls for raising schema and adding a matching
			// branch in the constructor above.
			info.AddValue("schema", schema);

			info.AddValue("StageIndex", this.StageIndex);
            info.AddValue("CycleIndex", this.CycleIndex);
			info.AddValue("Temp", this.Temp);
			// Convert1 turns the jagged array into the double[,] that the constructor reads back
			// with GetValue<double[,]>.
			info.AddValue("Intensities", this.Intensities.Convert1<double>());
			info.AddValue("RawIntensities", this.RawIntensities.Convert1<double>());
			info.AddValue("IsCalibrated", this.IsCalibrated);		//有索引的属性,序列化固定为"xxx[]"类型
            info.AddValue("ChannelTemp", this.ChannelTemp);
		}

		#endregion
	}

	/// <summary>
	/// 原始荧光数据集合
	/// </summary>
	[Serializable]
    public class RawFlrDataCollection : CesCollection<RawFlrData>, ICesModel<RawFlrDataCollection>, ISerializable
	{
		/// <summary>
		/// 同步对象
		/// </summary>
		public readonly object SyncObj = new object();

		public RawFlrDataCollection()
		{
		}

		#region ISerializable Members

		/// <summary>
		/// 反序列化构造函数
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected RawFlrDataCollection(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// 克隆本集合
		/// </summary>
		/// <returns>克隆新实例</returns>
		/// <remarks>
		/// 克隆集合的同时会克隆集合里面的元素
		/// </remarks>
		public RawFlrDataCollection DeepClone()
		{
			// A fresh empty collection is created first and InternalClone in the base fills it,
			// which keeps the returned object typed as RawFlrDataCollection.
			var ret = new RawFlrDataCollection();
			this.InternalClone(ret);
			return ret;
		}

		/// <summary>
		/// 比较本集合是否跟参数集合相等
		/// </summary>
		/// <param name="other">比较实例</param>
		/// <returns>本实例内容跟参数实例相同，则返回true；否则返回false</returns>
		public bool AreEqual(RawFlrDataCollection other)
		{
			// Passing a null comparer leaves the element comparison to the base InternalEquals.
			return base.InternalEquals(other, null);
		}

		#endregion
	}
}
