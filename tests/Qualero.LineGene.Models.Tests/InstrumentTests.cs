using Qualero.LineGene.Models;
using Qualero.LineGene.Models.Serialization;
using Xunit;

namespace Qualero.LineGene.Models.Tests
{
    /// <summary>
    /// 仪器地址、仪器特性及其检查。
    /// </summary>
    public class InstrumentTests
    {
        /// <summary>
        /// 特性检查的结果：开关盖、2014机型、三段反射温度、快速机型、连续采集、无PMT灵敏度。
        /// </summary>
        private static bool[] Checks(InstrumentFeature f)
        {
            // The order of the checks matches the order of the boolean arrays in the expected
            // table.
            return new[] { f.IsOpenOrCloseCoverEnabled(), f.Is2014MachineType(), f.IsTempThreeLadderSupported(),
                f.IsFastMachine(), f.IsContinueCaptureMachine(), f.IsNoPMTsensitivity() };
        }

        [Fact]
        public void AddressesAndFeaturesDescribeTheConnectedInstrument()
        {
            Assert.Equal("serial:COM3", InstrumentAddress.CreateSerialAddress("COM3").ToString());
            Assert.Equal("tcp:127.0.0.1", InstrumentAddress.CreateTcpAddress("LocalHost").ToString());
            Assert.Equal("tcp:qpcr-01", InstrumentAddress.CreateTcpAddress("qpcr-01").ToString());

            var feature = SerializationHelper.DeepClone(new InstrumentFeature(3, PlateType.Pt96, 4));

            // After cloning, the plate type is a new instance but still equal by value, so code
            // comparing features must use Equals, not reference identity.
            Assert.NotSame(PlateType.Pt96, feature.PlateType);
            Assert.True(PlateType.Pt96.Equals(feature.PlateType));
            Assert.Equal(4, feature.ChannelCount);
            // Version 3 on a 96-well plate: cover control, 2014 machine type and three-ladder
            // temperature only.
            Assert.Equal(new[] { true, true, true, false, false, false }, Checks(feature));
        }

        [Fact]
        public void FeatureChecksFollowVersionAndPlateType()
        {
            // In this table, three-ladder temperature holds only for versions 3 and 4 on Pt96.
            // Fast mode holds for version 3 on Pt16 and for version 4. Continuous capture holds
            // only for version 4. Version 1 supports none of the checks.
            var expected = new[]
            {
                new { Version = (byte)1, Plate = PlateType.Pt96, Checks = new[] { false, false, false, false, false, false } },
                new { Version = (byte)2, Plate = PlateType.Pt96, Checks = new[] { true, true, false, false, false, false } },
                new { Version = (byte)3, Plate = PlateType.Pt16, Checks = new[] { true, true, false, true, false, false } },
                new { Version = (byte)4, Plate = PlateType.Pt96, Checks = new[] { true, true, true, true, true, true } },
                new { Version = (byte)4, Plate = PlateType.Pt16, Checks = new[] { true, true, false, true, true, true } },
                new { Version = (byte)5, Plate = PlateType.Pt96, Checks = new[] { true, true, false, false, false, true } },
            };
            foreach (var e in expected)
            {
                var loaded = SerializationHelper.Deserialize<InstrumentFeature>(
                    SerializationHelper.Serialize(new InstrumentFeature(e.Version, e.Plate.DeepClone(), 6)));
                Assert.Equal(e.Checks, Checks(loaded));
                Assert.True(loaded.AreEqual(new InstrumentFeature(e.Version, e.Plate, 6)));
            }
            // Features that differ only in plate type are not equal.
            Assert.False(new InstrumentFeature(3, PlateType.Pt96, 6).AreEqual(new InstrumentFeature(3, PlateType.Pt16, 6)));
        }
    }
}
