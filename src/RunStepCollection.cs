/*
 * Keeps the steps of one stage and stamps the owning stage onto each step that enters the list.
 * Changing Stage re-stamps every current step, while inserting or replacing a step stamps only
 * that step. The parameterless and deserialization constructors leave the owner null, so the stage
 * that takes the collection must assign Stage.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 实验步骤的集合
    /// </summary>
    [Serializable]
    public class RunStepCollection : CesCollection<RunStep>, ICesModel<RunStepCollection>, ISerializable
    {
        private RunStage _stage;

        /// <summary>
        /// 设置或获取该RunStepCollection所属的RunStage
        /// </summary>
        public RunStage Stage
        {
            get
            {
                return _stage;
            }
            internal set
            {
                // The loop runs only when the owner actually changes (a reference comparison), so
                // assigning the same stage again does no work.
                if (_stage != value)
                {
                    _stage = value;
                    foreach (var step in this)
                    {
                        step.Stage = _stage;
                    }
                }
            }
        }
        /// <summary>
        /// 构造该类
        /// </summary>
        /// <param name="stage">该类所属的RunStage</param>
        public RunStepCollection(RunStage stage)
        {
            _stage = stage;
        }

      
		/// <summary>
		/// 内部构造方法
		/// </summary>
        public RunStepCollection()
        {
        }

        #region List相关方法的重写


        /// <summary>
        /// 插入前设置新步骤所属的阶段
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
		protected override void InsertItem(int index, RunStep item)
        {
            // InsertItem and SetItem are the list entry points overridden here. A step added or
            // replaced through them gets this collection's current Stage, which is null until an
            // owner is set.
            item.Stage = this.Stage;
            base.InsertItem(index, item);
        }

        /// <summary>
        /// 设置对应index的元素时设置新元素所属的阶段
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
		protected override void SetItem(int index, RunStep item)
        {
            item.Stage = this.Stage;
            base.SetItem(index, item);
        }

        #endregion

		#region ISerializable Members

		/// <summary>
		/// 反序列化构造函数
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected RunStepCollection(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

        #endregion

        #region 克隆和比较



        /// <summary>
        /// 克隆本集合
        /// </summary>
        /// <returns>克隆新实例</returns>
        public RunStepCollection DeepClone()
        {
            // The clone is created without an owner, and RunStage.DeepClone assigns Stage to it
            // afterwards.
            var ret = new RunStepCollection();
            base.InternalClone(ret);
            return ret;
        }

        /// <summary>
        /// 比较本集合是否跟参数集合相等
        /// </summary>
        /// <param name="other">比较实例</param>
        /// <returns> 本实例内容或引用地址跟参数实例相同，则返回true；否则返回false</returns>
        public bool AreEqual(RunStepCollection other)
        {
            return base.InternalEquals(other, null);
        }
        #endregion
    }
}
