/*
 * Checks saving and loading experiments through ModelFileHelper: plain model files, the ModelFile2
 * form that also stores string properties, overwriting a file, wrong-kind and damaged files, and
 * the ModelSerializer stream layout. A stream starts with a ten-byte ASCII flag, which
 * DetectModelType reads to identify the model type, followed by the model. Loading a file whose
 * flag or content does not fit raises ModelFileLoadException, with a ModelDeserializeException
 * inside that carries an error code. Every file goes to a path from TestExperiments.TempPath.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Qualero.LineGene.Models;
using Qualero.LineGene.Models.Serialization;
using Xunit;

namespace Qualero.LineGene.Models.Tests
{
    /// <summary>
    /// 实验文件的保存、加载和类型识别。
    /// </summary>
    public class ExperimentFileTests
    {
        [Fact]
        public void AnalysedExperimentSavesAndLoadsBackEqualWithLinks()
        {
            var exp = TestExperiments.CreateAnalysed();
            var path = TestExperiments.TempPath("exp.pcr");
            var file = ModelFileHelper.CreateModelFile<Experiment>(path);
            // A file object can be created before the file exists on disk.
            Assert.False(file.Exists());

            file.Save(exp);
            var loaded = file.Load();

            Assert.True(file.Exists());
            // Load sets FileName to the path it read from.
            Assert.Equal(path, loaded.FileName);
            Assert.True(loaded.AreEqual(exp));
            Assert.True(exp.AreEqual(loaded));
            Assert.True(loaded.HasQuanResult() && loaded.HasMeltResult());
            // Links are rebuilt on load: each assay's Detector is the very detector holding it,
            // and assay dyes, the assays of well tasks and the Ct assay settings are all found in
            // the loaded experiment's own collections.
            foreach (var assay in loaded.Detectors.SelectMany(d => d.Assays.Select(a => new { d, a })))
            {
                Assert.Same(assay.d, assay.a.Detector);
                Assert.Contains(assay.a.Dye, loaded.Dyes);
            }
            var loadedAssays = loaded.Detectors.SelectMany(d => d.Assays).ToList();
            var tasks = loaded.Plate.Wells.SelectMany(w => w.FindAssayTasks(t => true)).ToList();
            Assert.Equal(6, tasks.Count);
            Assert.All(tasks, t => Assert.Contains(t.Assay, loadedAssays));
            Assert.All(loaded.Analysis.Setting.CtSetting.AssaySettings, s => Assert.Contains(s.Assay, loadedAssays));
            using (var stream = File.OpenRead(path))
            {
                Assert.Equal(typeof(Experiment), ModelFileHelper.DetectModelType(stream));
            }
        }

        [Fact]
        public void RunButUnanalysedExperimentEqualsItsCopiesAndItsFile()
        {
            var exp = TestExperiments.Create();
            // A completed run with raw data but no analysis has to compare equal after cloning,
            // after serializing and after a file round trip.
            exp.RunState = RunStatus.Completed;
            TestExperiments.AddRawData(exp, 1, 20);
            var file = ModelFileHelper.CreateModelFile<Experiment>(TestExperiments.TempPath("run.pcr"));
            file.Save(exp);

            Assert.True(exp.DeepClone().AreEqual(exp));
            Assert.True(SerializationHelper.Deserialize<Experiment>(SerializationHelper.Serialize(exp)).AreEqual(exp));
            Assert.True(file.Load().AreEqual(exp));
        }

        [Fact]
        public void ModelFile2KeepsExtraPropertiesAndSaveTime()
        {
            var exp = TestExperiments.Create();
            var path = TestExperiments.TempPath("exp2.pcr");
            var extra = new StringProperties();
            extra["Owner"] = "lab";

            ModelFileHelper.CreateModelFile2<Experiment>(path).Save(exp, extra);
            // Load returns the model together with its properties, and a SaveTime entry that
            // parses as a date is stored next to the caller's own entries.
            var data = ModelFileHelper.CreateModelFile2<Experiment>(path).Load();

            Assert.True(data.Model.AreEqual(exp));
            Assert.Equal("lab", data.Properties["Owner"]);
            Assert.True(DateTime.TryParse(data.Properties["SaveTime"], out _));
        }

        [Fact]
        public void SavingOverAnExistingFileLeavesNoTempOrBackup()
        {
            var path = TestExperiments.TempPath("over.pcr");
            var file = ModelFileHelper.CreateModelFile<Experiment>(path);
            file.Save(TestExperiments.Create());
            var second = TestExperiments.Create(ExperimentType.Relative);

            file.Save(second);

            // After overwriting, the target file is the only file left in that directory.
            Assert.Equal(new[] { path }, Directory.GetFiles(Path.GetDirectoryName(path)));
            Assert.Equal(ExperimentType.Relative, file.Load().Properties.ExperimentType);
        }

        [Fact]
        public void FileOfAnotherKindIsRefusedByItsFlag()
        {
            var path = TestExperiments.TempPath("dyes.dye");
            ModelFileHelper.CreateModelFile<DyeCollection>(path).Save(TestExperiments.Create().Dyes);

            // The DyeCollection file is refused by its flag. The inner exception carries ErrFlag
            // and "pcrfqd0001", the flag the Experiment loader uses, and the outer message names
            // the path.
            var ex = Assert.Throws<ModelFileLoadException>(() => ModelFileHelper.CreateModelFile<Experiment>(path).Load());

            var inner = Assert.IsType<ModelDeserializeException>(ex.InnerException);
            Assert.Equal(ModelDeserializeException.ErrFlag, inner.ErrorCode);
            Assert.Equal("pcrfqd0001", inner.ModelFlag);
            Assert.Contains(path, ex.Message);
            using (var stream = File.OpenRead(path))
            {
                Assert.Equal(typeof(DyeCollection), ModelFileHelper.DetectModelType(stream));
            }
        }

        [Fact]
        public void DamagedFileIsRefusedAsInvalidContent()
        {
            var path = TestExperiments.TempPath("damaged.pcr");
            // The Experiment flag is correct but the bytes after it are not valid content, so the
            // error code is ErrContent rather than ErrFlag.
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes("pcrfqd0001 this is not gzip data"));

            var ex = Assert.Throws<ModelFileLoadException>(() => ModelFileHelper.CreateModelFile2<Experiment>(path).Load());

            Assert.Equal(ModelDeserializeException.ErrContent, ((ModelDeserializeException)ex.InnerException).ErrorCode);
        }

        [Fact]
        public void SerializerWritesFlagThenModelToAStream()
        {
            var exp = TestExperiments.Create();
            var serializer = new ModelSerializer<Experiment>("pcrfqd0001");
            using (var stream = new MemoryStream())
            {
                serializer.Save(stream, exp);
                Assert.Equal("pcrfqd0001", Encoding.ASCII.GetString(stream.ToArray(), 0, 10));

                var loaded = serializer.Load(new MemoryStream(stream.ToArray()));
                Assert.True(loaded.AreEqual(exp));
            }
            using (var unknown = new MemoryStream(Encoding.ASCII.GetBytes("unknownflag")))
            {
                // An unknown flag gives null instead of an exception.
                Assert.Null(ModelFileHelper.DetectModelType(unknown));
            }
        }
    }
}
