/*
 * Holds the analysis outputs of one run: a main and an extra collection of Wc results, Sc results,
 * standard curve results, and melt, HRM, SNP and Rq results. Each member stays null until its
 * property is first read, and that read creates an empty instance. GetWcResult finds a result by
 * well and channel in the main collection, then in the extra one, and adds a blank entry to the
 * main one when both miss. Equality and deep cloning go member by member through CesModelHelper.
 * Serialization stores every member under a schema number, which the deserializing constructor
 * uses to read older layouts.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 分析结果
    /// </summary>
    [Serializable]
    public class AnalysisResult : ICesModel<AnalysisResult>,
        ISerializable
    {
        #region public members

        /// <summary>
        /// A null field means the member was never read, restored or cloned; ClearCtResult and
        /// DeepClone work on the fields, so they do not create empty instances.
        /// </summary>
        private CtWcResultCollection _ctWcResults;
        private CtWcResultCollection _exCtWcResults;
        private CtScResultCollection _ctScResults;
        private StandardCurveResultCollection _standardResults;
        private MeltResult _meltResult;
        private HRMResult _HRMResult;
        private SnpResult _snpResult;
        private RqResult _rqResult;
        /// <summary>
        /// Version written by GetObjectData; the deserializing constructor reads newer keys only
        /// above a given version, so adding a key means raising this value and adding a matching
        /// branch there.
        /// </summary>
        private const int schema = 6;

        /// <summary>
        /// The getter creates the collection on first read, so callers never get null; the result
        /// properties below follow the same pattern.
        /// </summary>
        public CtWcResultCollection WcResults
        {
            get
            {
                if (_ctWcResults == null)
                {
                    _ctWcResults = new CtWcResultCollection();
                }
                return _ctWcResults;
            }
        }

        /// <summary>
        /// GetWcResult searches this collection only after WcResults misses, and GetWcResult never
        /// adds to it.
        /// </summary>
        public CtWcResultCollection ExWcResults
        {
            get
            {
                if (_exCtWcResults == null)
                {
                    _exCtWcResults = new CtWcResultCollection();
                }
                return _exCtWcResults;
            }
        }

        public CtScResultCollection ScResults
        {
            get
            {
                if (_ctScResults == null)
                {
                    _ctScResults = new CtScResultCollection();
                }
                return _ctScResults;
            }
        }

        public StandardCurveResultCollection StandardResults
        {
            get
            {
                if (_standardResults == null)
                {
                    _standardResults = new StandardCurveResultCollection();
                }
                return _standardResults;
            }
        }

        public MeltResult MeltResult
        {
            get
            {
                if (_meltResult == null)
                {
                    _meltResult = new MeltResult();
                }
                return _meltResult;
            }
        }

        public HRMResult HRMResult
        {
            get
            {
                if (_HRMResult == null)
                {
                    _HRMResult = new HRMResult();
                }
                return _HRMResult;
            }
        }

        public SnpResult SnpResult
        {
            get
            {
                if (_snpResult == null)
                {
                    _snpResult = new SnpResult();
                }
                return _snpResult;
            }
        }

        public RqResult RqResult
        {
            get
            {
                if (_rqResult == null)
                {
                    _rqResult = new RqResult();
                }
                return _rqResult;
            }
        }

        /// <summary>
        /// 获取WC结果
        /// </summary>
        /// <param name="wellIndex">孔位索引</param>
        /// <param name="channelIndex">通道索引</param>
        /// <returns>WC结果</returns>
        public CtWcResult GetWcResult(int wellIndex, int channelIndex)
        {
            // The first match wins; any later entry with the same well and channel is never
            // returned.
            var result = WcResults
                .Where(x => x.WellIndex == wellIndex && x.ChannelIndex == channelIndex)
                .FirstOrDefault();
            if (result == null)
            {
                // Reads the field rather than ExWcResults, so a lookup does not create an empty
                // extra collection.
                if (_exCtWcResults != null)
                {
                    result = _exCtWcResults
                        .Where(x => x.WellIndex == wellIndex && x.ChannelIndex == channelIndex)
                        .FirstOrDefault();
                    if (result != null)
                    {
                        // An entry found in the extra collection is returned as is and is not
                        // copied into WcResults.
                        return result;
                    }

                }
                // Neither collection has the pair, so a blank result is created and stored in
                // WcResults, and the next call with the same indices returns that same object. The
                // casts narrow the indices: channelIndex 256 is stored as 0.
                result = new CtWcResult
                {
                    WellIndex = (short)wellIndex,
                    ChannelIndex = (byte)channelIndex
                };
                WcResults.Add(result);
            }
            return result;
        }

        /// <summary>
        /// Only the Wc, Sc and standard curve collections are emptied; melt, HRM, SNP and Rq
        /// results are kept. The collection objects stay in place, so references taken earlier
        /// through the properties see the emptied state.
        /// </summary>
        public void ClearCtResult()
        {
            if (_ctScResults != null)
            {
                _ctScResults.Clear();
            }
            if (_ctWcResults != null)
            {
                _ctWcResults.Clear();
            }
            if (_standardResults != null)
            {
                _standardResults.Clear();
            }
            if (_exCtWcResults != null)
            {
                _exCtWcResults.Clear();
            }
        }

        #endregion public members

        #region ctor

        /// <summary>
        /// 构造函数
        /// </summary>
        public AnalysisResult()
        {
        }

        #endregion ctor

        #region ICesModel Members

        /// <summary>
        /// 判断是否和另一个对象相等
        /// </summary>
        /// <param name="other">另一个对象</param>
        /// <returns>是否相等</returns>
        public bool AreEqual(AnalysisResult other)
        {
            if (!CesModelHelper.AreEqual(_ctWcResults, other._ctWcResults))
            {
                return false;
            }
            if (!CesModelHelper.AreEqual(_ctScResults, other._ctScResults))
            {
                return false;
            }
            if (!CesModelHelper.AreEqual(_standardResults, other._standardResults))
            {
                return false;
            }
            // MeltResult and SnpResult are compared through their properties, which create empty
            // instances on both objects if they are missing; the other members are compared as raw
            // fields.
            if (!CesModelHelper.AreEqual(MeltResult, other.MeltResult, true))
            {
                return false;
            }
            if (!CesModelHelper.AreEqual(SnpResult, other.SnpResult))
            {
                return false;
            }
            if (!CesModelHelper.AreEqual(_exCtWcResults, other._exCtWcResults))
            {
                return false;
            }
            if (!CesModelHelper.AreEqual(_HRMResult, other._HRMResult, true))
            {
                return false;
            }
            if (!CesModelHelper.AreEqual(_rqResult, other._rqResult, true))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 创建一个当前对象的完整克隆
        /// </summary>
        /// <returns>克隆</returns>
        public AnalysisResult DeepClone()
        {
            // Copies from the fields, so members never created stay null in the clone instead of
            // becoming empty instances.
            var result = new AnalysisResult
            {
                _ctWcResults = CesModelHelper.DeepClone(_ctWcResults),
                _ctScResults = CesModelHelper.DeepClone(_ctScResults),
                _standardResults = CesModelHelper.DeepClone(_standardResults),
                _meltResult = CesModelHelper.DeepClone(_meltResult),
                _HRMResult = CesModelHelper.DeepClone(_HRMResult),
                _snpResult = CesModelHelper.DeepClone(_snpResult),
                _rqResult = CesModelHelper.DeepClone(_rqResult),
                _exCtWcResults = CesModelHelper.DeepClone(_exCtWcResults)
            };
            return result;
        }

        #endregion ICesModel Members

        #region ISerializable Members

        /// <summary>
        /// 反序列化的构造方法
        /// </summary>
        protected AnalysisResult(
            SerializationInfo info,
            StreamingContext context)
        {
            AppDebuger.Debug.Out("AnalysisResult diserialize.");
            // The local schema is the stored version and shadows the class constant;
            // StandardResults and MeltResult are read for every version.
            var schema = info.GetInt32("schema");
            _standardResults = info.GetValue<StandardCurveResultCollection>("StandardResults");
            _meltResult = info.GetValue<MeltResult>("MeltResult");

            // Version 1 streams have no SnpResult; the field stays null until the property creates
            // one.
            if (schema > 1)
            {
                _snpResult = info.GetValue<SnpResult>("SnpResult");
            }
            // From version 4 on, the Wc and Sc collections use the keys CtWcResults and
            // CtScResults. Older streams used WdResults and SdResults, and versions 1 and 2 have
            // no Sc collection at all.
            if (schema > 3)
            {
                _ctWcResults = info.GetValue<CtWcResultCollection>("CtWcResults");
                _ctScResults = info.GetValue<CtScResultCollection>("CtScResults");
            }
            else
            {
                _ctWcResults = info.GetValue<CtWcResultCollection>("WdResults");
                if (schema > 2)
                {
                    _ctScResults = info.GetValue<CtScResultCollection>("SdResults");
                }
            }

            // ExCtWcResults and RqResult exist from version 5 and HRMResult from version 6; for
            // older streams they remain null.
            if (schema > 4)
            {
                _exCtWcResults = info.GetValue<CtWcResultCollection>("ExCtWcResults");
                _rqResult = info.GetValue<RqResult>("RqResult");
            }
            if (schema > 5)
            {
                _HRMResult = info.GetValue<HRMResult>("HRMResult");
            }
        }

        /// <summary>
        /// 返回序列化所需要的数据
        /// </summary>
        public virtual void GetObjectData(
            SerializationInfo info,
            StreamingContext context)
        {
            // Writes all eight members as they are, nulls included, under the newest key names, so
            // reading this output takes every branch of the constructor.
            info.AddValue("schema", schema);
            info.AddValue("CtWcResults", _ctWcResults);
            info.AddValue("CtScResults", _ctScResults);
            info.AddValue("StandardResults", _standardResults);
            info.AddValue("MeltResult", _meltResult);
            info.AddValue("SnpResult", _snpResult);
            info.AddValue("RqResult", _rqResult);
            info.AddValue("ExCtWcResults", _exCtWcResults);
            info.AddValue("HRMResult", _HRMResult);
        }

        #endregion ISerializable Members
    }
}
