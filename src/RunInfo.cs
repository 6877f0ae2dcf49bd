/*
 * Record of one instrument run: serial number, start and end times, message, optional program,
 * temperature log and instrument version. New instances set both times to DateTime.MinValue and
 * get an empty temperature collection. Serialization writes a ProgramIsNull flag, so the Program
 * key is stored and read only when a program exists. InstrumentVersion is read only from schema 2
 * data.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    [Serializable()]
    public class RunInfo : ICesModel<RunInfo>, ISerializable
    {
        public string SerialNo { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public string Message { get; set; }

        public RunProgram Program { get; set; }

        public RunTempCollection Temps { get; private set; }

        public byte InstrumentVersion { get; set; }

        public RunInfo()
        {
            StartTime = DateTime.MinValue;
            EndTime = DateTime.MinValue;
            Temps = new RunTempCollection();
        }

        /// <summary>
        /// Program is compared with nulls in mind: two nulls are equal, one null is unequal, and
        /// otherwise Program.AreEqual decides. other itself must not be null.
        /// </summary>
        public bool AreEqual(RunInfo other)
        {
            if (this.SerialNo != other.SerialNo) return false;
            if (this.StartTime != other.StartTime) return false;
            if (this.EndTime != other.EndTime) return false;
            if (this.Message != other.Message) return false;
            if ((Program == null && other.Program != null) || (Program != null && other.Program == null)) return false;
            if (Program != null && !Program.AreEqual(other.Program)) return false;
            if (InstrumentVersion != other.InstrumentVersion) return false;

            if (!Temps.AreEqual(other.Temps)) return false;

            return true;
        }

        /// <summary>
        /// Temps has a private setter, which the initializer can still use inside the class.
        /// Program is cloned only when present, so a null program stays null.
        /// </summary>
        public RunInfo DeepClone()
        {
            var r = new RunInfo()
            {
                SerialNo = this.SerialNo,
                StartTime = this.StartTime,
                EndTime = this.EndTime,
                Message = this.Message,
                InstrumentVersion = this.InstrumentVersion,
                Temps = this.Temps.DeepClone()
            };
            if (Program != null)
                r.Program = Program.DeepClone();

            return r;
        }

        #region Serializable
        /// <summary>
        /// Ctor
        /// 反序列化构造函数
        /// </summary>
        /// <param name="info">序列化信息</param>
        /// <param name="context">序列化数据流上下文</param>

        protected RunInfo(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("RunInfo diserialize.");
            var schema = info.GetInt32("schema");
            this.SerialNo = info.GetString("SerialNo");
            this.StartTime = info.GetDateTime("StartTime");
            this.EndTime = info.GetDateTime("EndTime");
            this.Message = info.GetString("Message");
            this.Temps = info.GetValue<RunTempCollection>("Temps");
            // The flag is read first because the Program key is absent when no program was saved.
            var programIsNull = info.GetBoolean("ProgramIsNull");
            if (!programIsNull)
            {
                this.Program = info.GetValue<RunProgram>("Program");
            }
            // Data from schema 1 has no version key, so InstrumentVersion stays 0.
            if (schema >= 2)
            {
                this.InstrumentVersion = info.GetByte("InstrumentVersion");
            }
        }


        /// <summary>
        /// 填充本类的序列化数据
        /// </summary>
        /// <param name="info">序列化信息</param>
        /// <param name="context">序列化数据流上下文</param>

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            const int schema = 2;
            info.AddValue("schema", schema);
            info.AddValue("SerialNo", SerialNo);
            info.AddValue("StartTime", StartTime);
            info.AddValue("EndTime", EndTime);
            info.AddValue("Message", Message);
            info.AddValue("Temps", Temps);
            info.AddValue("ProgramIsNull", Program == null);
            if (Program != null)
                info.AddValue("Program", Program);
            info.AddValue("InstrumentVersion", InstrumentVersion);
        }
        #endregion
    }
}
