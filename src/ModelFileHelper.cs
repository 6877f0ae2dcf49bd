/*
 * Maps model types to fixed text flags that mark files of that type, and builds model file objects
 * with the flag of the requested type. The static constructor registers the known types before any
 * member is used. Registry refuses empty or repeated flags, and GetModelFlag throws for a type
 * that was not registered. DetectModelType reads the start of a stream and returns the type whose
 * flag begins it, rewinding the stream when it can so a loader can read the flag again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    public static class ModelFileHelper
    {
        //modelFlag不能重复
        private static Dictionary<Type, string> _registerTypes;

        static ModelFileHelper()
        {
            _registerTypes = new Dictionary<Type, string>();

            Registry(typeof(Experiment), "pcrfqd0001");
            Registry(typeof(DetectorCollection), "detector01");
            Registry(typeof(CaliFlrProportion), "flrprp0001");
            Registry(typeof(CaliBackground), "baseline01");
            Registry(typeof(MeasuredReferenceGain), "refgain001");
            Registry(typeof(CaliCrosstalk), "crosstalk01");
            Registry(typeof(DyeCollection), "dye0000001");
            Registry(typeof(SystemSetting), "setting001");
            Registry(typeof(ColumnSetting), "column0001");
            Registry(typeof(ReportPrintSetting), "rptprtcfg1");
            Registry(typeof(QcSetting), "qcsetting1");
            Registry(typeof(GeneStudyInfo), "study00001");
            Registry(typeof(NegativeJudgementSetting), "njsetting1");
        }

        public static IModelFile<T> CreateModelFile<T>(String filePath) where T : class, ISerializable
        {
            return new GenericModelFile<T>(filePath, GetModelFlag(typeof(T)));
        }

        public static IModelFile2<T> CreateModelFile2<T>(String filePath) where T : class, ISerializable
        {
            return new GenericModelFile2<T>(filePath, GetModelFlag(typeof(T)));
        }

        public static void Registry(Type type, String modelFlag)
        {
            if (String.IsNullOrEmpty(modelFlag))
                throw new Exception("Model flag can not be empty.");

            // Flags are checked among the values to keep them unique. A type registered a second
            // time fails on Dictionary.Add instead.
            if (_registerTypes.Values.Contains(modelFlag))
                throw new Exception(String.Format("Model flag '{0}' has registered.", modelFlag));

            _registerTypes.Add(type, modelFlag);
        }

        public static String GetModelFlag(Type type)
        {
            if (!_registerTypes.ContainsKey(type))
                throw new Exception(String.Format("Model's type '{0}' is not registered.", type.ToString()));

            return _registerTypes[type];
        }

        /// <summary>
        /// Linear search over the registrations; returns null when no type has this flag.
        /// </summary>
        public static Type GetTypeByModelFlag(String modelFlag)
        {
            foreach (var item in _registerTypes.Keys)
            {
                if (_registerTypes[item] == modelFlag)
                    return item;
            }

            return null;
        }


        /// <summary>
        /// 探查流的模型类型
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static Type DetectModelType(Stream stream)
        {
            // Thirty-two bytes cover every flag registered here, the longest being 11 characters.
            // If the stream cannot seek, these bytes stay consumed.
            var bytes = new byte[32];
            stream.Read(bytes, 0, 32);
            if (stream.CanSeek)
                stream.Seek(0, SeekOrigin.Begin);

            var flag = System.Text.Encoding.ASCII.GetString(bytes);

            // None of the flags registered here is a prefix of another, so at most one of them can
            // match.
            foreach (var item in _registerTypes)
            {
                if (flag.StartsWith(item.Value))
                    return item.Key;
            }

            return null;
        }

    }
}
