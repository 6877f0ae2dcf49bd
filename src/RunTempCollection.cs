/*
 * Holds an ordered list of temperature points and can thin out runs of consecutive points whose
 * target, plate and cover temperatures match. Cloning and comparison are left to the base
 * collection's InternalClone and InternalEquals.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Qualero.LineGene.Models
{
	/// <summary>
	/// LineGeneTemp的集合类
	/// </summary>
    [Serializable]
    public class RunTempCollection : CesCollection<RunTemp>, ICesModel<RunTempCollection>, ISerializable
    {
		/// <summary>
		/// 内部构造方法
		/// </summary>
        public RunTempCollection()
        {
        }

    
        /// <summary>
        /// 把前后两列的温度和状态都一致的列合并掉
        /// </summary>
        public void MergeSameTemp()
        {
            // With fewer than three points, no run can have a middle point to drop.
            if (this.Count < 3)
            {
                return;
            }

            // Seconds is not part of the match, so the time of each removed point is discarded.
            Func<RunTemp, RunTemp, bool> predict = (x, y) => { return x.TargetTemp == y.TargetTemp && x.RealTemp == y.RealTemp && x.CoverTemp == y.CoverTemp; };

            // Keeps the first and last point of each equal run and removes the points between
            // them. For A,A,A,A,B: index 1 is passed over, the next two matches each remove the
            // element before index, and the list ends as first A, last A, B.
            int indexDelta = 0;//为删除的项目计数
            int index = 1;
            RunTemp lastItem = this[0];

            while (index < this.Count)
            {
                if (predict(lastItem, this[index]))
                {
                    indexDelta++;
                    if (indexDelta > 1)
                    {
                        this.RemoveAt(index - 1);
                    }
                    else
                    {
                        index++;
                    }
                }
                else
                {
                    lastItem = this[index];
                    index++;
                    indexDelta = 0;
                }
            }

        }

		#region ISerializable Members

		/// <summary>
		/// 反序列化构造函数
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected RunTempCollection(SerializationInfo info, StreamingContext context)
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
		public RunTempCollection DeepClone()
		{
			var ret = new RunTempCollection();
			this.InternalClone(ret);
			return ret;
		}

		/// <summary>
		/// 比较本集合是否跟参数集合相等
		/// </summary>
		/// <param name="other">比较实例</param>
		/// <returns>本实例内容跟参数实例相同，则返回true；否则返回false</returns>
		public bool AreEqual(RunTempCollection other)
		{
			return base.InternalEquals(other, null);
		}

		#endregion
	}
}
