/*
 * Checks calibration and per-well data models in three ways: saving to memory and reading back
 * through ModelSerializer, DeepClone, and AreEqual. Most tests set values, reload and compare,
 * then change one value in a clone and expect the clone to be unequal while the original keeps its
 * old value. That last check shows that clones share no arrays with their source. Reload is the
 * shared helper, and the flag string passed to the serializer is written ahead of the model.
 */
using System;
using System.IO;
using System.Linq;
using Qualero.LineGene.Commons;
using Qualero.LineGene.Models;
using Xunit;

namespace Qualero.LineGene.Models.Tests
{
    /// <summary>
    /// 校正数据和每孔数据：设置的值读回不变，副本与读回的对象相等，改动一个值后不等。
    /// </summary>
    public class CalibrationTests
    {
        /// <summary>
        /// 以模型文件的方式（经 MySerializationBinder）写入内存再读回。
        /// </summary>
        private static T Reload<T>(T model) where T : class
        {
            // The serializer writes the flag and then the model; reading from a fresh stream over
            // the copied bytes keeps the read independent of the writer stream's position.
            var serializer = new ModelSerializer<T>("cali");
            using (var stream = new MemoryStream())
            {
                serializer.Save(stream, model);
                return serializer.Load(new MemoryStream(stream.ToArray()));
            }
        }

        private static DyeCoe CreateDyeCoe(string dyeName)
        {
            // DyeCoe(50, 10) indexes melt intensities from start temperature 50, so temperature 59
            // lands at index 9, as DyeCoeMeltIntensitiesAreIndexedFromTheStartTemperature checks.
            var coe = new DyeCoe(50, 10) { DyeName = dyeName };
            coe.Gains[1] = 12;
            coe.SetMeltIntensity(1, 50, 900);
            coe.SetMeltIntensity(1, 59, 120);
            return coe;
        }

        [Fact]
        public void CalibrationWithEveryPartComesBackEqual()
        {
            var cali = new Calibration { PassiveReferenceDyeName = "ROX" };
            cali.FlrProportion = new CaliFlrProportion { Proportions = new[] { 1.0, 0.8, 1.2 } };
            cali.Gain = new CaliGain { GainType = GainType.Auto, AutoGainTargetIntensities = new[] { 3000.0, 2500 }, AutoGainWellIndexes = new short[] { 0, 95 } };
            cali.Gain.Gains[0] = 20;
            cali.Crosstalk = new CaliCrosstalk();
            cali.Crosstalk.DyeCoes.Add(CreateDyeCoe("FAM"));
            cali.Crosstalk.Gains.Add(new ChannelGain(1, new[] { 10.0, 20, 40 }) { MaxGain = 2 });

            var loaded = Reload(cali);

            Assert.Equal(new[] { 1.0, 0.8, 1.2 }, loaded.FlrProportion.Proportions);
            Assert.Equal(new short[] { 0, 95 }, loaded.Gain.AutoGainWellIndexes);
            Assert.Equal(120, loaded.Crosstalk.DyeCoes[0].GetMeltIntensity(1, 59));
            Assert.Equal(2, loaded.Crosstalk.Gains[0].MaxGain);
            // Equality has to cover every part set above, and a clone has to compare equal before
            // it is changed.
            Assert.True(loaded.AreEqual(cali));
            Assert.True(cali.DeepClone().AreEqual(cali));

            var changed = cali.DeepClone();
            changed.Crosstalk.DyeCoes[0].SetMeltIntensity(1, 55, 1);
            Assert.False(changed.AreEqual(cali));
            // Temperature 55 was never set on the original, so reading 0 proves the clone's melt
            // arrays are separate copies.
            Assert.Equal(0, cali.Crosstalk.DyeCoes[0].GetMeltIntensity(1, 55));
        }

        [Fact]
        public void CalibrationComparesWhichPartsAreEnabled()
        {
            var cali = new Calibration { FlrProportion = new CaliFlrProportion(), Crosstalk = new CaliCrosstalk() };
            // Assigning a part turns on its Enabled flag and setting it to null turns it off;
            // AreEqual treats an enabled part against a disabled one as a difference.
            Assert.True(cali.FlrProportionEnabled && cali.CrosstalkEnabled);
            Assert.True(Reload(cali).AreEqual(cali));

            var without = cali.DeepClone();
            without.Crosstalk = null;
            Assert.False(without.AreEqual(cali));
            Assert.False(Reload(without).CrosstalkEnabled);
            without = cali.DeepClone();
            without.FlrProportion = null;
            Assert.False(cali.AreEqual(without));
            without = cali.DeepClone();
            // The original's PassiveReferenceDyeName is unset, so giving it "ROX" counts as a
            // change.
            without.PassiveReferenceDyeName = "ROX";
            Assert.False(cali.AreEqual(without));
            // Gain refuses null, unlike FlrProportion and Crosstalk.
            Assert.Throws<ArgumentNullException>(() => cali.Gain = null);
        }

        [Fact]
        public void AutoGainArraysCountOnlyForAutoGain()
        {
            var gain = new CaliGain { AutoGainTargetIntensities = new[] { 3000.0 }, AutoGainWellIndexes = new short[] { 5 } };
            // Gains always holds one entry per channel.
            Assert.Equal(AppConsts.ChannelCount, gain.Gains.Length);
            // While GainType is not Auto, AreEqual ignores the auto-gain arrays and a reload does
            // not keep them.
            Assert.True(gain.AreEqual(new CaliGain()));
            Assert.Null(Reload(gain).AutoGainWellIndexes);

            // Once the type is Auto, the arrays count in comparisons and survive a reload.
            gain.GainType = GainType.Auto;
            Assert.False(gain.AreEqual(new CaliGain { GainType = GainType.Auto }));
            Assert.Equal(new[] { 3000.0 }, Reload(gain).AutoGainTargetIntensities);
            var changed = gain.DeepClone();
            Assert.True(changed.AreEqual(gain));
            changed.Gains[7] = 2;
            Assert.False(changed.AreEqual(gain));
        }

        [Fact]
        public void BackgroundIsKeptPerWellChannelAndGain()
        {
            // The arguments are wells, channels and gains (96, 4, 3); intensities are addressed by
            // well, channel and gain, so (95, 3, 2) is the last cell.
            var background = new CaliBackground(96, 4, 3);
            background.SetIntensity(95, 3, 2, 812.5);
            background.SetIntensity(0, 1, 0, 17);

            var loaded = Reload(background);

            Assert.Equal(812.5, loaded.GetIntensity(95, 3, 2));
            Assert.Equal(new[] { 17.0, 0, 0 }, loaded.GetIntensities(0, 1));
            Assert.True(loaded.AreEqual(background));
            var changed = background.DeepClone();
            Assert.True(changed.AreEqual(background));
            changed.SetIntensity(95, 3, 2, 812.4);
            Assert.False(changed.AreEqual(background));
            Assert.Equal(812.5, background.GetIntensity(95, 3, 2));
            // A different gain count makes two backgrounds unequal even when all values are zero.
            Assert.False(new CaliBackground(96, 4, 2).AreEqual(new CaliBackground(96, 4, 3)));
        }

        [Fact]
        public void DyeCoeMeltIntensitiesAreIndexedFromTheStartTemperature()
        {
            var coe = CreateDyeCoe("HEX");

            // With start temperature 50, temperature 50 is index 0 and 59 is index 9 in the
            // channel-1 array.
            Assert.Equal(900, coe.MeltIntensities[1][0]);
            Assert.Equal(120, coe.MeltIntensities[1][9]);
            Assert.Equal(AppConsts.ChannelCount, coe.MeltIntensities.Length);
            // A default DyeCoe holds 61 values per channel, and reading a temperature that was
            // never set gives 0.
            Assert.Equal(61, new DyeCoe().MeltIntensities[0].Length);
            Assert.Equal(0, new DyeCoe().GetMeltIntensity(0, 30));
            var loaded = Reload(coe);
            Assert.True(loaded.AreEqual(coe));
            Assert.Equal(12, loaded.Gains[1]);
            Assert.Equal(900, loaded.GetMeltIntensity(1, 50));
            Assert.False(loaded.AreEqual(CreateDyeCoe("FAM")));
            // A different start temperature alone is enough to make them unequal.
            Assert.False(new DyeCoe(51, 10).AreEqual(new DyeCoe(50, 10)));
        }

        [Fact]
        public void AnalysisDataKeysByChannelAndWell()
        {
            var data = new AnalysisData();
            // An empty data set has 0 cycles; after storing, the count is the length of the stored
            // arrays, which is 3.
            Assert.Equal(0, data.GetCycleCount());
            data.SetIntensities(2, 5, new double[] { 1, 2, 3 });
            data.SetIntensities(5, 2, new double[] { 4, 5, 6 });

            // The first argument is shifted 16 bits up and the second fills the low bits, so (2,
            // 5) gives 131072 + 5 = 131077, and (5, 2) is a different key.
            Assert.Equal((2 << 16) + 5, data.CreateIntensityKey(2, 5));
            Assert.Equal(new double[] { 4, 5, 6 }, data.GetIntensities(5, 2));
            Assert.Null(data.GetIntensities(2, 2));
            Assert.Equal(3, data.GetCycleCount());
            var loaded = Reload(data);
            Assert.True(loaded.AreEqual(data));
            Assert.Equal(new double[] { 1, 2, 3 }, loaded.GetIntensities(2, 5));
            var changed = data.DeepClone();
            // GetIntensities returns the stored array itself, since writing to it changes the
            // clone; the original still reads 3, so DeepClone copied the arrays.
            changed.GetIntensities(2, 5)[2] = 0;
            Assert.False(changed.AreEqual(data));
            Assert.Equal(3, data.GetIntensities(2, 5)[2]);
        }

        [Fact]
        public void GainSettingDefaultsAndScanLinesComeBack()
        {
            var gain = new GainSetting();
            gain.SetDefaultGain();
            // These are the values SetDefaultGain sets, and a GainSetting built without it
            // compares unequal.
            Assert.Equal(new[] { 1.21, 0, 2, 46, 30, 20 }, new[] { gain.GainZoom, gain.CrosstalkFlag, gain.AddGainValuePer3Cycle,
                gain.CrosstalkStartCycleGain, gain.BaselineStartCycleGain, gain.MaxGainNum });
            Assert.True(Reload(gain).AreEqual(gain));
            Assert.False(new GainSetting().AreEqual(gain));

            var scan = new ScanMethod();
            Assert.True(scan.IsScanLine(11));
            scan.IsScanAll = false;
            scan.SetScanLine(3, true);
            scan.SetScanLine(5, true);
            scan.SetScanLine(3, false);
            Assert.Equal(new[] { 5 }, Enumerable.Range(0, 12).Where(scan.IsScanLine));
            var loaded = Reload(scan);
            Assert.True(loaded.IsScanLine(5) && !loaded.IsScanLine(3));
            Assert.True(loaded.AreEqual(scan));
            var changed = scan.DeepClone();
            changed.SetScanLine(0, true);
            Assert.False(changed.AreEqual(scan));
            Assert.False(scan.IsScanLine(0));
        }
    }
}
