/*
 * Represents one step of a run stage: target temperature, hold time, ramp rate, scan flags,
 * optional extension and gradient settings, and five ladder temperatures. Stage links the step to
 * its RunStage, whose type decides the allowed ramp-rate range and whether the step is a melt
 * scan. Ladder temperatures use 255 as an in-array marker for unset, exposed as null through
 * GetLadderTemp and SetLadderTemp. Serialization writes schema 4 and maps each null optional value
 * to the MinValue of its type, turning it back into null on read.
 */
using System;
using Qualero.LineGene.Commons;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class RunStep : ICesModel<RunStep>, ISerializable
    {
        /// <summary>
        /// Marks an unset ladder slot inside LadderTemps, which holds plain doubles, so a stored
        /// 255 reads back as null.
        /// </summary>
        private static readonly byte NULL_LADDER_TEMP = 255;

        public double TargetTemp { get; set; }
        public int HoldingSeconds { get; set; }
        public double RampRate { get; set; }
        public bool IsScan { get; set; }
        public double? ExtionTargetTemp { get; set; }
        public int? ExtionBeginCycle { get; set; }
        public double? GradTemp { get; set; }
        /// <summary>
        /// 反射温度
        /// </summary>
        public double? LadderSet { get; set; }

        /// <summary>
        /// 循环开始温度
        /// </summary>
        public double? StepTemp { get; set; }

        /// <summary>
        /// 反射模块设定温度
        /// </summary>
        public double[] LadderTemps { get; set; }

        public bool IsDissociation { get; set; }

        /// <summary>
        /// Set by the RunStage constructor overload; IsMeltScanStep, MaxRate and MinRate read
        /// Stage.StageType and need it to be set.
        /// </summary>
        public RunStage Stage { get; internal set; }

        public bool IsMeltScanStep
        {
            get
            {
                if(Stage.StageType == RunStageType.Melting && this.IsScan)
                {
                    return true;
                }

                return false;
            }
        }


        /// <summary>
        /// Melting scan steps are limited to a range of 0.02 to 0.2, and every other step to 0.1 to
        /// 4, together with MinRate below.
        /// </summary>
        public double MaxRate
        {
            get
            {
                if (Stage.StageType == RunStageType.Melting)
                {
                    if (this.IsScan) return 0.2;
                }

                return 4;
            }
        }

        public double MinRate
        {
            get
            {
                if (Stage.StageType == RunStageType.Melting )
                {
                    if (this.IsScan) return 0.02;
                }

                return 0.1;
            }
        }

        public bool IsContinueScan { get; set; }

        public RunStep()
        {
            // Every ladder slot starts unset.
            this.LadderTemps = new double[5] { NULL_LADDER_TEMP, NULL_LADDER_TEMP, NULL_LADDER_TEMP, NULL_LADDER_TEMP, NULL_LADDER_TEMP };
        }

        public RunStep(RunStage runStage)
            : this()
        {
            this.Stage = runStage;
        }

        public bool AreEqual(RunStep other)
        {
            // Stage is not part of the comparison; LadderTemps are compared with the AreEqual
            // array helper.
            if (this.TargetTemp == other.TargetTemp &&
                this.HoldingSeconds == other.HoldingSeconds &&
                this.RampRate == other.RampRate &&
                this.IsScan == other.IsScan &&
                this.GradTemp == other.GradTemp &&
                this.LadderSet == other.LadderSet &&
                this.StepTemp == other.StepTemp &&
                this.ExtionBeginCycle == other.ExtionBeginCycle &&
                this.ExtionTargetTemp == other.ExtionTargetTemp &&
                this.IsDissociation == other.IsDissociation &&
                this.IsContinueScan == other.IsContinueScan &&
                this.LadderTemps.AreEqual(other.LadderTemps)
                )
            {
                return true;
            }

            return false;
        }

        public RunStep DeepClone()
        {
            // Stage is not copied, so the clone has no stage until one is assigned.
            return new RunStep()
            {
                TargetTemp = this.TargetTemp,
                HoldingSeconds = this.HoldingSeconds,
                RampRate = this.RampRate,
                IsScan = this.IsScan,
                GradTemp = this.GradTemp,
                LadderSet = this.LadderSet,
                StepTemp = this.StepTemp,
                ExtionBeginCycle = this.ExtionBeginCycle,
                ExtionTargetTemp = this.ExtionTargetTemp,
                IsDissociation = this.IsDissociation,
                LadderTemps = this.LadderTemps.DeepClone(),
                IsContinueScan = this.IsContinueScan
            };
        }

        #region ISerializable

        const int schema = 4;

        /// <summary>
        /// Calling this() first means data older than schema 3 keeps the default, unset
        /// LadderTemps.
        /// </summary>
        protected RunStep(SerializationInfo info, StreamingContext context)
            : this()
        {
            var schema = info.GetInt32("schema");
            this.TargetTemp = info.GetDouble("TargetTemp");
            this.HoldingSeconds = info.GetInt32("HoldingSeconds");
            this.RampRate = info.GetDouble("RampRate");
            this.IsScan = info.GetBoolean("IsScan");

            // double.MinValue is the marker that GetObjectData writes for null, so reading it back
            // restores the null.
            this.GradTemp = info.GetDouble("GradTemp");
            if (this.GradTemp == double.MinValue)
            {
                this.GradTemp = null;
            }

            this.StepTemp = info.GetDouble("StepTemp");
            if (this.StepTemp == double.MinValue)
            {
                this.StepTemp = null;
            }

            this.ExtionBeginCycle = info.GetInt32("ExtionBeginCycle");
            if (this.ExtionBeginCycle == int.MinValue)
            {
                this.ExtionBeginCycle = null;
            }

            this.ExtionTargetTemp = info.GetDouble("ExtionTargetTemp");
            if (this.ExtionTargetTemp == double.MinValue)
            {
                this.ExtionTargetTemp = null;
            }

            this.IsDissociation = info.GetBoolean("IsDissociation");

            if (schema > 1)
            {
                // The key is named LadderTemp but fills LadderSet; schema 1 data has no such key
                // and leaves LadderSet null.
                this.LadderSet = info.GetDouble("LadderTemp");
                if (this.LadderSet == double.MinValue)
                {
                    this.LadderSet = null;
                }
            }

            if (schema > 2)
            {
                this.LadderTemps = info.GetValue<double[]>("LadderTemps");
            }

            // Data older than schema 4 has no IsContinueScan and is treated as not continuous.
            if (schema > 3)
            {
                this.IsContinueScan = info.GetBoolean("IsContinueScan");
            }
            else
            {
                this.IsContinueScan = false;
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("TargetTemp", this.TargetTemp);
            info.AddValue("HoldingSeconds", this.HoldingSeconds);
            info.AddValue("RampRate", this.RampRate);
            info.AddValue("IsScan", this.IsScan);
            info.AddValue("GradTemp", this.GradTemp ?? double.MinValue);
            info.AddValue("StepTemp", this.StepTemp ?? double.MinValue);
            info.AddValue("ExtionBeginCycle", this.ExtionBeginCycle ?? int.MinValue);
            info.AddValue("ExtionTargetTemp", this.ExtionTargetTemp ?? double.MinValue);
            info.AddValue("IsDissociation", this.IsDissociation);
            info.AddValue("LadderTemp", this.LadderSet ?? double.MinValue);
            info.AddValue("LadderTemps", this.LadderTemps);
            info.AddValue("IsContinueScan", this.IsContinueScan);
        }
        #endregion

        #region LadderTemp Get/Set Interface

        /// <summary>
        /// Recreates the default array if LadderTemps was set to null, then maps the 255 marker to
        /// null. The index must lie within the array, which has five slots by default.
        /// </summary>
        public double? GetLadderTemp(int index)
        {
            if (LadderTemps == null)
            {
                LadderTemps = new double[5] { NULL_LADDER_TEMP, NULL_LADDER_TEMP, NULL_LADDER_TEMP, NULL_LADDER_TEMP, NULL_LADDER_TEMP };
            }
            if (LadderTemps[index] == NULL_LADDER_TEMP)
            {
                return null;
            }
            return LadderTemps[index];    
        }

        /// <summary>
        /// 设置反射模块温度
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        /// <returns>温度值是否已改变</returns>
        public bool SetLadderTemp(int index, double? value)
        {
            // Both the old and the new value are mapped to the marker, so null and unset compare
            // equal and setting null on an unset slot reports no change.
            double o = this.GetLadderTemp(index) ?? NULL_LADDER_TEMP;
            double n = (value ?? NULL_LADDER_TEMP);

            if (o != n)
            {
                // The stored value is rounded to one decimal through the "0.#" format, so 72.46 is
                // stored as 72.5. The change test uses the unrounded value, so setting 72.46 over
                // a stored 72.5 still returns true.
                LadderTemps[index] = Convert.ToDouble( n.ToString("0.#") );
                return true;
            }
            return false;
        }

        #endregion
    }
}
