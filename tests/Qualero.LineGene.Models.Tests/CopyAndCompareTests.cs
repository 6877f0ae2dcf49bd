/*
 * Checks that DeepClone, SerializationHelper and CesModelHelper produce copies that AreEqual
 * accepts, and that a single change makes a copy unequal. ModelObjects walks an object graph by
 * reflection and collects, by reference, every reachable object from the models assembly and every
 * non-empty double array. With that set a test can show that a copy shares no such object with its
 * source. One test also covers freezing a model collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Qualero.LineGene.Models;
using Qualero.LineGene.Models.Serialization;
using Xunit;

namespace Qualero.LineGene.Models.Tests
{
    /// <summary>
    /// 模型的复制与比较。
    /// </summary>
    public class CopyAndCompareTests
    {
        [Fact]
        public void DeepCloneOfAnAnalysedExperimentIsEqualAndSharesNoModelObject()
        {
            var exp = TestExperiments.CreateAnalysed();

            var copy = exp.DeepClone();

            // Both directions are checked, so equality has to hold whichever side calls AreEqual.
            Assert.True(copy.AreEqual(exp));
            Assert.True(exp.AreEqual(copy));
            var originals = ModelObjects(exp);
            // Shared objects are reported by type name, so a failure shows which types were not
            // copied.
            Assert.Empty(ModelObjects(copy).Where(originals.Contains).Select(x => x.GetType().Name));
        }

        [Fact]
        public void ChangingOneFieldOfACopyMakesItUnequal()
        {
            var exp = TestExperiments.CreateAnalysed();
            // Each change touches a different part (sample, plate task, program step, dye), and
            // each is applied to a fresh copy so the changes do not pile up.
            var changes = new Action<Experiment>[]
            {
                x => x.Samples[0].SampleName = "changed",
                x => x.Plate.Wells[0].Tasks[0].AssayTasks[0].TaskType = AssayTaskType.Negative,
                x => x.Program.Stages[1].Steps[1].TargetTemp = 58,
                x => x.Dyes[2].Channel = 3,
            };
            foreach (var change in changes)
            {
                var copy = exp.DeepClone();
                change(copy);
                Assert.False(copy.AreEqual(exp));
            }
        }

        [Fact]
        public void ChangedCopiesOfMeltSettingsAndAnalysisResultsAreUnequal()
        {
            var analysis = TestExperiments.CreateAnalysed().Analysis;
            var meltSettings = analysis.Setting.MeltSetting.AssaySettings.DeepClone();
            meltSettings[0].MinTm = 60;
            Assert.False(meltSettings.AreEqual(analysis.Setting.MeltSetting.AssaySettings));

            Assert.True(analysis.Result.DeepClone().AreEqual(analysis.Result));
            // Clearing either result collection has to count as a difference.
            var changes = new Action<AnalysisResult>[] { x => x.HRMResult.Clear(), x => x.RqResult.Clear() };
            foreach (var change in changes)
            {
                var copy = analysis.Result.DeepClone();
                change(copy);
                Assert.False(copy.AreEqual(analysis.Result));
            }
        }

        [Fact]
        public void CesModelHelperNullEmptyAndReferenceRules()
        {
            var dyes = TestExperiments.Create().Dyes;
            var empty = new DyeCollection();

            // With the plain overload, two nulls are equal, null against a value is unequal and
            // the same reference is equal. A supplied comparer decides for non-null pairs, so one
            // that always returns true makes a full collection equal to an empty one.
            Assert.True(CesModelHelper.AreEqual<DyeCollection>(null, null));
            Assert.False(CesModelHelper.AreEqual(null, dyes));
            Assert.False(CesModelHelper.AreEqual(dyes, null));
            Assert.True(CesModelHelper.AreEqual(dyes, dyes));
            Assert.True(CesModelHelper.AreEqual(dyes, dyes.DeepClone()));
            Assert.False(CesModelHelper.AreEqual(dyes, empty));
            Assert.True(CesModelHelper.AreEqual(dyes, empty, (x, y) => true));

            // ICesModel 重载：null 与空集合相等
            Assert.True(CesModelHelper.AreEqual(null, empty, (ICesModel<DyeCollection>)null));
            // With the ICesModel overload, null counts as an empty collection, so only a non-empty
            // one differs from null. With the bool overload, the flag decides whether null equals
            // an empty MeltResult.
            Assert.False(CesModelHelper.AreEqual(null, dyes, (ICesModel<DyeCollection>)null));
            Assert.True(CesModelHelper.AreEqual(null, new MeltResult(), true));
            Assert.False(CesModelHelper.AreEqual(null, new MeltResult(), false));
            Assert.True(CesModelHelper.IsEmpty<DyeCollection>(empty));
            Assert.Null(CesModelHelper.DeepClone<DyeCollection>(null));

            // EqualsImp returns false for objects of different types and throws for a null first
            // argument.
            Assert.False(CesModelHelper.EqualsImp(dyes, new DetectorCollection()));
            Assert.Throws<ArgumentNullException>(() => CesModelHelper.EqualsImp<DyeCollection>(null, dyes));
            var bfsCopy = CesModelHelper.CloneWithBfs(dyes);
            Assert.NotSame(dyes, bfsCopy);
            Assert.True(bfsCopy.AreEqual(dyes));
        }

        [Fact]
        public void SerializationHelperRoundTripsAnExperiment()
        {
            var exp = TestExperiments.CreateAnalysed();

            Assert.True(SerializationHelper.DeepClone(exp).AreEqual(exp));
            Assert.True(SerializationHelper.Deserialize<Experiment>(SerializationHelper.Serialize(exp)).AreEqual(exp));
            var written = new MemoryStream();
            new BinaryFormatter().Serialize(written, exp);
            // Serialize gives the same bytes as a BinaryFormatter with no binder.
            Assert.Equal(written.ToArray(), SerializationHelper.Serialize(exp));
        }

        [Fact]
        public void FrozenCollectionRefusesChanges()
        {
            var dyes = TestExperiments.Create().Dyes;
            // A frozen collection refuses adding an item or a collection, RemoveAt, indexer
            // assignment and Clear, and keeps its three dyes; after Unfreeze, Add works and Cy5 is
            // found on channel 5.
            dyes.Freeze();

            Assert.Throws<Exception>(() => dyes.Add(new Dye("Cy5", 5, true)));
            Assert.Throws<Exception>(() => dyes.Add(new DyeCollection()));
            Assert.Throws<Exception>(() => dyes.RemoveAt(0));
            Assert.Throws<Exception>(() => dyes[0] = new Dye("Cy5", 5, true));
            Assert.Throws<Exception>(() => dyes.Clear());
            Assert.Equal(3, dyes.Count);

            dyes.Unfreeze();
            dyes.Add(new Dye("Cy5", 5, true));
            Assert.Equal(5, dyes.GetChannelByDye("Cy5"));
        }

        /// <summary>
        /// 从根对象可达的所有本程序集模型对象及非空数据数组（按引用）
        /// </summary>
        private static HashSet<object> ModelObjects(object root)
        {
            // Reference comparers keep apart objects that override Equals, so two equal but
            // distinct objects are both counted.
            var seen = new HashSet<object>(ReferenceEqualityComparer.Instance);
            var models = new HashSet<object>(ReferenceEqualityComparer.Instance);
            var stack = new Stack<object>(new[] { root });
            while (stack.Count > 0)
            {
                var o = stack.Pop();
                // Strings, types, delegates and primitives are not followed, and seen.Add stops
                // the walk on cycles and on objects already visited.
                if (o == null || o is string || o is Type || o is Delegate || o.GetType().IsPrimitive || !seen.Add(o))
                {
                    continue;
                }
                // Only non-empty double arrays are counted among arrays; every other counted
                // object must come from the models assembly.
                if (o is double[] { Length: > 0 } || (!(o is Array) && o.GetType().Assembly == typeof(Experiment).Assembly))
                {
                    models.Add(o);
                }
                // An array is walked through its elements instead of its fields.
                if (o is Array array)
                {
                    foreach (var item in array)
                    {
                        stack.Push(item);
                    }
                    continue;
                }
                // GetFields on a derived type does not return private fields of base classes, so
                // each base type is read with DeclaredOnly.
                for (var type = o.GetType(); type != null; type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        stack.Push(field.GetValue(o));
                    }
                }
            }
            return models;
        }
    }
}
