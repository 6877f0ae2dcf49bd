/*
 * Checks the binder that maps model types to short registered names and back, both by direct calls
 * and through BinaryFormatter. Each registered type is written under assembly "PCR" with a type
 * name of "bm." plus its short name, and reading accepts only that exact pair, while framework
 * types such as System.Double still resolve. New types can be registered on one binder instance,
 * but a type or name that is already registered is refused. A name that is known to the reading
 * binder but was written for another type reads back as a DiscardModel placeholder.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Qualero.LineGene.Models;
using Qualero.LineGene.Models.Serialization;
using Xunit;

namespace Qualero.LineGene.Models.Tests
{
    /// <summary>
    /// 类型名称绑定器 MySerializationBinder。
    /// </summary>
    public class BinderTests
    {
        [Fact]
        public void BinderNamesAndFindsRegisteredTypes()
        {
            var binder = new MySerializationBinder();
            // Every one of these five types must be registered by default, and each must
            // round-trip from name to type and through BindToName and BindToType.
            foreach (var type in new[] { typeof(Experiment), typeof(StringProperties), typeof(Plate), typeof(CtAssayAnalysisSetting), typeof(GainSetting) })
            {
                var name = binder.FindNameByType(type);
                Assert.Equal(type, binder.FindTypeByName(name));
                Assert.True(binder.ContainType(type));
                binder.BindToName(type, out var assemblyName, out var typeName);
                Assert.Equal("PCR", assemblyName);
                Assert.Equal("bm." + name, typeName);
                Assert.Equal(type, binder.BindToType(assemblyName, typeName));
            }
            // Pins one concrete short name, because streams written through the binder carry these
            // names.
            Assert.Equal("a16", binder.FindNameByType(typeof(Experiment)));
            Assert.Equal(typeof(double), binder.BindToType("mscorlib, Version=4.0.0.0", "System.Double"));
        }

        [Fact]
        public void UnknownNamesTypesAndAssembliesAreRefused()
        {
            var binder = new MySerializationBinder();
            Assert.False(binder.ContainType(typeof(Uri)));
            Assert.Throws<Exception>(() => binder.FindNameByType(typeof(Uri)));
            Assert.Throws<Exception>(() => binder.FindTypeByName("zz9"));
            // A wrong assembly name, or a full CLR type name under "PCR", is refused, so only the
            // "bm."-prefixed form is read.
            Assert.Throws<Exception>(() => binder.BindToType("OtherAssembly", "bm.a16"));
            Assert.Throws<Exception>(() => binder.BindToType("PCR", "Qualero.LineGene.Models.Experiment"));
            // Custom is not registered, so a formatter built by SerializationHelper has to fail
            // when writing it.
            var formatter = SerializationHelper.CreateFormatter(typeof(Custom));
            Assert.ThrowsAny<Exception>(() => formatter.Serialize(new MemoryStream(), new Custom()));
        }

        [Fact]
        public void RegistryTypeAddsNewTypesAndRefusesDoubles()
        {
            var binder = new MySerializationBinder();
            // The first two calls fail because the types are already registered, and the third
            // fails because "a01" is already taken; "t01" is free, as the next line shows.
            Assert.Throws<Exception>(() => binder.RegistryType(typeof(CtAnalysisAlgInfo), "t01"));
            Assert.Throws<Exception>(() => binder.RegistryType(typeof(Dye), "t01"));
            Assert.Throws<Exception>(() => binder.RegistryType(typeof(Custom), "a01"));

            binder.RegistryType(typeof(Custom), "t01");

            Assert.Equal(typeof(Custom), binder.FindTypeByName("t01"));
            // Registration lives in that instance only; a fresh binder does not know Custom.
            Assert.False(new MySerializationBinder().ContainType(typeof(Custom)));
        }

        [Fact]
        public void DiscardedNameIsReadAsDiscardModel()
        {
            var writer = new MySerializationBinder();
            // A default binder maps "a58" to a DiscardModel type, as the last assert shows, so a
            // stream written under that name reads back as the placeholder instead of throwing.
            writer.RegistryType(typeof(Custom), "a58");
            var stream = new MemoryStream();
            new BinaryFormatter { Binder = writer }.Serialize(stream, new Custom { Value = "old" });
            stream.Position = 0;

            var read = new BinaryFormatter { Binder = new MySerializationBinder() }.Deserialize(stream);

            Assert.Equal("DiscardModel", read.GetType().Name);
            Assert.Equal(read.GetType(), new MySerializationBinder().FindTypeByName("a58"));
        }

        [Serializable]
        private class Custom : ISerializable
        {
            public string Value;

            public Custom()
            {
            }

            protected Custom(SerializationInfo info, StreamingContext context)
            {
                Value = info.GetString("Value");
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("Value", Value);
            }
        }
    }
}
