/*
 * Checks that service message models deep-clone to equal copies, compare by content and survive a
 * serialize and deserialize round trip through SerializationHelper. RoundTrip is the shared path:
 * it asserts that a clone equals the original, serializes and reads back, confirms the result is a
 * separate instance and returns it so each test can inspect fields. The first test sends a mixed
 * list of flat messages through it and then checks that one changed field breaks equality. The
 * second test covers messages that nest other models, up to a whole analysed experiment, and
 * checks that a clone's nested content can change without the original changing.
 */
using System;
using System.Collections.Generic;
using Qualero.LineGene.Models;
using Qualero.LineGene.Models.Serialization;
using Xunit;

namespace Qualero.LineGene.Models.Tests
{
    /// <summary>
    /// 服务消息的克隆、比较与序列化往返。
    /// </summary>
    public class ServiceMessageTests
    {
        /// <summary>
        /// One fixed timestamp is shared by every model built here, so equal models never differ by
        /// their time fields.
        /// </summary>
        private static readonly DateTime Time = new DateTime(2026, 5, 6, 7, 8, 9);

        /// <summary>
        /// Each call returns a new user with every field filled in, so two calls give separate but
        /// equal instances, and changing one field on either makes them unequal.
        /// </summary>
        private static UserInfo User()
        {
            return new UserInfo
            {
                UserID = 7, UserName = "admin", Password = "hash", PasswordSalt = "salt", Locked = true,
                CreateTime = Time, LastLoginTime = Time, LastLoginAddress = "lab-pc", LastLockedTime = Time, FailedPasswordAttemptCount = 2,
            };
        }

        /// <summary>
        /// Instrument state with a nested address, a PMT collection and an instrument feature, so
        /// the round trip has to carry nested models, not only plain values.
        /// </summary>
        private static InstrumentState State()
        {
            return new InstrumentState
            {
                IsConnected = true, ConnectedAddress = InstrumentAddress.CreateSerialAddress("COM3"), HasRunMinutes = 90, SerialNo = "SN-9",
                PMT = new PMTInfoCollection { new PMTInfo { SerialNo = "PMT-1", Sensitivity = 0.29 } },
                IsBusy = true, InstFeature = new InstrumentFeature(3, PlateType.Pt96, 4),
            };
        }

        /// <summary>
        /// The ICesModel&lt;T&gt; constraint supplies DeepClone and AreEqual. The clone check runs
        /// before serialization and uses the type name as its message, so a failure shows which
        /// model broke.
        /// </summary>
        private static T RoundTrip<T>(T message) where T : class, ICesModel<T>
        {
            Assert.True(message.DeepClone().AreEqual(message), typeof(T).Name);
            var loaded = SerializationHelper.Deserialize<T>(SerializationHelper.Serialize(message));
            // NotSame shows that deserialization built a new object and did not return the same
            // reference.
            Assert.NotSame(message, loaded);
            return loaded;
        }

        [Fact]
        public void ValueMessagesCloneCompareAndRoundTrip()
        {
            var user = User();
            // The array holds unrelated model types, so it is typed as object.
            var messages = new object[]
            {
                user,
                new UserPermission { UserID = 7, Permission = UserPermissionTypes.ExperRun },
                new ChangePasswordSet { User = user, OldPassword = "old", NewPassword = "new" },
                new CurrentUserSet { UserInfo = user, UserPermissions = new List<string> { UserPermissionTypes.UserManage } },
                new UserLoginResult(UserLoginResults.PasswordWrong, null),
                InstrumentAddress.CreateTcpAddress("localhost"),
                new InstrumentFeature(4, PlateType.Pt16, 2),
                new TemplateInfo { TemplateID = 3, TemplateCategory = "Absolute", TemplateName = "HBV", CreateTime = Time, PlateType = 96 },
                new ExperFileInfo { ExperID = 11, ExperName = "run", StartTime = Time, Deleted = true, PlateType = 96, UpdateUserName = "u" },
                new Positive { MeltAlias = "HBV", PositiveTemp = "82.5" },
                new OperationLog { UserID = 7, Operation = "login", OperationTime = Time },
                new UpperServiceInfo { UpperServiceName = "upper", UpperServiceIP = "127.0.0.1", PortName = 9000, IsRunning = true },
            };
            // The loop variable is dynamic, so the call to the generic RoundTrip binds at run time
            // to each element's actual type. With a plain object variable, the ICesModel<T>
            // constraint could not be met at compile time.
            foreach (dynamic message in messages)
            {
                Assert.True(RoundTrip(message).AreEqual(message), message.GetType().Name);
            }

            // Only the password differs. The user compares unequal, and so does a
            // ChangePasswordSet that holds it, which shows that the nested user takes part in the
            // comparison.
            var other = User();
            other.Password = "changed";
            Assert.False(other.AreEqual(user));
            Assert.False(new ChangePasswordSet { User = other }.AreEqual(new ChangePasswordSet { User = user }));
            Assert.False(new TemplateInfo { PlateType = 48 }.AreEqual(new TemplateInfo { PlateType = 96 }));
        }

        [Fact]
        public void MessagesHoldingOtherModelsKeepTheirContent()
        {
            var state = State();
            var loadedState = RoundTrip(state);
            // After the round trip, the nested address, PMT list and feature are each compared on
            // their own, so a lost nested model is reported precisely.
            Assert.True(loadedState.ConnectedAddress.AreEqual(state.ConnectedAddress));
            Assert.True(loadedState.PMT.AreEqual(state.PMT));
            Assert.True(loadedState.InstFeature.AreEqual(state.InstFeature));
            Assert.Equal(state.SerialNo, loadedState.SerialNo);

            // The login result carries both the current user and a dictionary of instrument states
            // keyed by serial number. The available-instruments lookup checks that the dictionary
            // and the state's run minutes survive.
            var login = new UserLoginResult(UserLoginResults.Success,
                new CurrentUserSet { UserInfo = User() }, new Dictionary<string, InstrumentState> { { "SN-9", state } });
            var loadedLogin = RoundTrip(login);
            Assert.Equal(UserLoginResults.Success, loadedLogin.Result);
            Assert.True(loadedLogin.CurrentUserSet.AreEqual(login.CurrentUserSet));
            Assert.Equal(90, loadedLogin.AvailableInstruments["SN-9"].HasRunMinutes);

            // Query conditions use a list whose Value holds a string here and an integer in the
            // clone below, so the round trip covers mixed value types.
            var query = new UpperExperQueryCond { isDeleted = true, queryConds = new List<QueryCond> { new QueryCond { Name = "ExperName", Operator = "like", Value = "HBV" } } };
            var loadedQuery = RoundTrip(query);
            Assert.True(loadedQuery.isDeleted);
            Assert.Equal("like", loadedQuery.queryConds[0].Operator);
            Assert.Equal("HBV", loadedQuery.queryConds[0].Value);
            Assert.True(loadedQuery.AreEqual(query));
            var queryCopy = query.DeepClone();
            // Adding a condition only to the clone must make it unequal to the original, so the
            // clone owns its own condition list.
            queryCopy.queryConds.Add(new QueryCond { Name = "Deleted", Operator = "=", Value = 0 });
            Assert.False(queryCopy.AreEqual(query));

            // The analysed experiment is the largest nested model, and both StartRunUpperNeedInfo
            // and SaveExperResult must carry it through serialization intact.
            var exp = TestExperiments.CreateAnalysed();
            var startInfo = new StartRunUpperNeedInfo { Exper = exp, IsAlarmEnabled = true, AlarmSeconds = 30, GainZoom = 1.21, MaxGain = 20 };
            var start = RoundTrip(startInfo);
            Assert.True(start.Exper.AreEqual(exp));
            Assert.Equal(1.21, start.GainZoom);
            var saveResult = new SaveExperResult { Exper = exp, FailPath = "/tmp/failed.pcr" };
            var saved = RoundTrip(saveResult);
            Assert.True(saved.Exper.AreEqual(exp));
            Assert.Equal("/tmp/failed.pcr", saved.FailPath);

            // 副本的实验改动不影响原消息
            var startCopy = startInfo.DeepClone();
            startCopy.Exper.Samples[0].SampleName = "changed";
            Assert.False(startCopy.AreEqual(startInfo));
            // The same independence check is run for the save result, whose experiment is a
            // separate field.
            var savedCopy = saveResult.DeepClone();
            savedCopy.Exper.Samples[0].SampleName = "changed";
            Assert.False(savedCopy.AreEqual(saveResult));
        }
    }
}
