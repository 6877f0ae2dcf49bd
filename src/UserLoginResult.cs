/*
 * Carries the outcome of a login: the result code, the user's settings and, on success, the
 * available instruments. Instances come from one of two constructors. DeepClone copies them,
 * AreEqual compares them field by field, and ISerializable round-trips them with a schema number
 * that is written first and read back but never checked.
 */
using Qualero.LineGene.Commons.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class UserLoginResult : ICesModel<UserLoginResult>, ISerializable
    {

        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        #region Property

        private const int schema = 1;

        #endregion

        #region Property

        /// <summary>
        /// 登录结果
        /// </summary>
        public UserLoginResults Result { get; private set; }

        /// <summary>
        /// 登录后的用户配置
        /// </summary>
        public CurrentUserSet CurrentUserSet { get; private set; }

        /// <summary>
        /// 可用的仪器（未被其他用户占用的仪器）
        /// </summary>
        public Dictionary<string, InstrumentState> AvailableInstruments { get; private set; }

        #endregion

        #region Ctor

        /// <summary>
        /// 登录失败时的构造
        /// </summary>
        public UserLoginResult(UserLoginResults result, CurrentUserSet currentUserSet)
        {
            // AvailableInstruments is left null here; DeepClone and AreEqual both treat null as
            // its own state.
            this.Result = result;
            this.CurrentUserSet = currentUserSet;
        }

        /// <summary>
        /// 登录成功后的构造
        /// </summary>
        public UserLoginResult(UserLoginResults result, CurrentUserSet currentUserSet, Dictionary<string, InstrumentState> availableInstruments)
        {
            this.Result = result;
            this.CurrentUserSet = currentUserSet;
            this.AvailableInstruments = availableInstruments;
        }

        #endregion

        #region Methods

        public UserLoginResult DeepClone()
        {
            // The two-argument constructor is used so the copy's AvailableInstruments stays null
            // unless the source has one.
            UserLoginResult copy = new UserLoginResult(this.Result, CesModelHelper.DeepClone(this.CurrentUserSet));
            if (this.AvailableInstruments != null)
            {
                copy.AvailableInstruments = new Dictionary<string, InstrumentState>();
                foreach (KeyValuePair<string, InstrumentState> des in this.AvailableInstruments)
                {
                    // Keys and values are added as they stand and only the dictionary is new, so
                    // adding or removing entries on the copy leaves the source unchanged.
                    copy.AvailableInstruments.Add(des.Key, des.Value);
                }
            }
            return copy;
        }

        public bool AreEqual(UserLoginResult other)
        {
            if (other == null) { return false; }
            if (this.Result != other.Result) { return false; }
            if (!CesModelHelper.AreEqual(this.CurrentUserSet, other.CurrentUserSet)) { return false; }
            // If either dictionary is null, the two are equal only when both are null; for
            // example, null against an empty dictionary returns false.
            if (this.AvailableInstruments == null || other.AvailableInstruments == null) { return this.AvailableInstruments == other.AvailableInstruments; }
            if (this.AvailableInstruments.Count() != other.AvailableInstruments.Count()) { return false; }
            foreach (KeyValuePair<string, InstrumentState> des in this.AvailableInstruments)
            {
                InstrumentState state;
                // The counts already match, so it is enough to check that every key here exists in
                // other with an equal state; for example, {"A"} against {"B"} fails on
                // TryGetValue.
                if (!other.AvailableInstruments.TryGetValue(des.Key, out state) || !CesModelHelper.AreEqual(des.Value, state))
                { return false; }
            }
            return true;
        }
        #endregion

        #region ISerializable Members

        protected UserLoginResult(SerializationInfo info, StreamingContext context)
        {
            //跳过编码,不兼容情况下, 如果抛异常将使整个父容器反序列化不出来.
            info.GetInt32("schema");

            //保持与GetObjectData一致
            this.Result = (UserLoginResults)info.GetValue<byte>("Result");
            // Result is read back as a byte and cast to UserLoginResults, while GetObjectData
            // writes the enum value itself.
            this.CurrentUserSet = info.GetValue<CurrentUserSet>("CurrentUserSet");
            this.AvailableInstruments = info.GetValue<Dictionary<string, InstrumentState>>("AvailableInstruments");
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
            //保持与new(SerializationInfo info, StreamingContext context)一致

            info.AddValue("Result", this.Result);
            info.AddValue("CurrentUserSet", this.CurrentUserSet);
            // A null dictionary is stored as a null entry.
            info.AddValue("AvailableInstruments", this.AvailableInstruments);

        }

        #endregion
    }
}
