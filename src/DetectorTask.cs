/*
 * Groups the AssayTasks run for one detector and reads its task type, known concentration and
 * detector from the first task in that list. DetectorName prefers the live detector reached
 * through the first task's assay and falls back to a stored name, which cloning and
 * deserialization fill in. Serialization writes schema 3, a whole AssayTaskCollection. It upgrades
 * schema 1 and 2 data, which held a single task type and concentration, into tasks without assays.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    /// <summary>
    /// 表示针对指定类型检测器(DetectorType)的数据采集任务
    /// </summary>
    public class DetectorTask : ICesModel<DetectorTask>, ISerializable
    {
        string _detectorName;

        /// <summary>
        /// Taken from the first task only, so all tasks are expected to share one type; an empty
        /// task list throws instead of returning a default.
        /// </summary>
        public AssayTaskType TaskType
        {
            get
            {
                if(this.AssayTasks.Count == 0)
                {
                    throw new Exception("No assay task in DetectorTask.");
                }
                return this.AssayTasks.First().TaskType;
            }
        }

        public string TaskName
        {
            get{ return DetectorHelper.GetTaskName(this.TaskType); }
        }

        /// <summary>
        /// True only when the first task's type is Standard; like TaskType, it throws on an empty
        /// task list.
        /// </summary>
        public bool IsNeedKnownConcentration
        {
            get{ return this.TaskType == AssayTaskType.Standard;}
        }

        public double KnownConcentration
        {
            get 
            {
                if (this.AssayTasks.Count == 0)
                {
                    throw new Exception("No assay task in DetectorTask.");
                }
                return this.AssayTasks.First().KnownConcentration;
            }
        }

        /// <summary>
        /// Falls back to the cached name when no detector can be reached, for example for tasks
        /// upgraded from schema 1 or 2 data, which are built with no assay.
        /// </summary>
        public string DetectorName
        {
            get { return this.Detector == null ? this._detectorName : this.Detector.Name; }
        }

        /// <summary>
        /// Returns null when there are no tasks or the first task has no assay; otherwise returns
        /// that assay's own detector.
        /// </summary>
        public Detector Detector
        {
            get
            {
                if (this.AssayTasks.Count == 0)
                {
                    return null;
                }
                var assay = this.AssayTasks.First().Assay;
                return assay == null ? null : assay.Detector ;
            }
        }
        
        /// <summary>
        /// 数据采集任务集合
        /// </summary>
        public AssayTaskCollection AssayTasks { get; private set; }



        public byte[] UsedChannels
        {
            get
            {
                // Returns one channel index per task, in task order, with duplicates kept.
                return this.AssayTasks.Select(x => x.ChannelIndex).ToArray();
            }
        }

        public Assay[] Assays
        {
            // Entries are null for tasks created without an assay.
            get { return this.AssayTasks.Select(x => x.Assay).ToArray();}
        }





        public DetectorTask()
        {
            this.AssayTasks = new AssayTaskCollection();
          
        }




        #region IDeepClone

        public bool AreEqual(DetectorTask other)
        {
            AppDebuger.Debug.Out("DetectorTask.AreEqual called.");

            if (other == null)
            {
                return false;
            }

            // Compares names through DetectorName, so a live detector name is checked against a
            // cached one when only one side is linked.
            if (this.DetectorName != other.DetectorName)
            {
                AppDebuger.Debug.Out("DetectorName is changed");
                return false;
            }

            if (!this.AssayTasks.AreEqual(other.AssayTasks))
            {
                return false;
            }

            return true;
        }

        public DetectorTask DeepClone()
        {
            // Captures the current DetectorName into the cached field, so the clone keeps the name
            // even when its cloned tasks do not reach a detector.
            var task = new DetectorTask()
            {
                 _detectorName = this.DetectorName,
                AssayTasks = this.AssayTasks.DeepClone()
            }
            ;
            return task;
        }

        #endregion




        #region ISerializable

        const int schema = 3;

        protected DetectorTask(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("DetectorTask diserialize.");
            // Version 1 stored one task type and concentration, version 2 added a list of used
            // channels, and version 3 stores the task collection itself.
            int readSchema = info.GetInt32("schema");
            this._detectorName = info.GetString("DetectorName");

            if (readSchema == 1)
            {
                this.AssayTasks = new AssayTaskCollection();
                // Schema 1 kept no channel, so the single rebuilt task is given channel index 99
                // and no assay.
                var task = new AssayTask((byte)99, null);
                task.TaskType = (AssayTaskType)info.GetByte("TaskType");
                if (task.IsNeedKnownConcentration)
                {
                    task.KnownConcentration = info.GetDouble("KnownConcentration");
                }

                this.AssayTasks.Add(task);
            }
            else if (readSchema == 2)
            {
                this.AssayTasks = new AssayTaskCollection();
                // Each stored channel gets its own task, and all of them share the one stored
                // TaskType and, when needed, the one KnownConcentration.
                foreach (var usedChannel in info.GetValue<byte[]>("UsedChannels"))
                {
                    var task = new AssayTask(usedChannel, null);
                    task.TaskType = (AssayTaskType)info.GetByte("TaskType");
                    if (task.IsNeedKnownConcentration)
                    {
                        task.KnownConcentration = info.GetDouble("KnownConcentration");
                    }

                    this.AssayTasks.Add(task);
                }
            }
            else
            {
                this.AssayTasks = info.GetValue<AssayTaskCollection>("AssayTasks");
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("DetectorName", this.DetectorName);

            info.AddValue("AssayTasks", this.AssayTasks);
        }

        #endregion



        /// <summary>
        /// Adds one task for a single assay and returns it so the caller can adjust it further.
        /// </summary>
        public AssayTask AddAssayTask(Assay assay, AssayTaskType taskType, double knownConcentration = 0d)
        {
            var task = new AssayTask() { Assay = assay, TaskType = taskType, KnownConcentration = knownConcentration };
            this.AssayTasks.Add(task);
            return task;
        }

        /// <summary>
        /// Adds one task for each assay of the detector, all with the same type and concentration;
        /// a detector with no assays adds nothing.
        /// </summary>
        public void AddAssayTask(Detector detector, AssayTaskType taskType, double knownConcentration = 0)
        {
            foreach (var assay in detector.Assays)
            {
                this.AssayTasks.Add( new AssayTask { Assay = assay, TaskType = taskType, KnownConcentration = knownConcentration });
            }
        }
    }
}
