/*
 * Holds the six groups of analysis settings (Ct, standard curve, melt, HRM, SNP and RQ), each
 * created as a default instance the first time its property is read. The backing fields stay null
 * until then, or until deserialization fills them. GetObjectData, AreEqual and DeepClone work on
 * the raw fields, so a group that was never touched is written, compared and cloned as null rather
 * than as a default object. The stored schema number lets the deserializing constructor read older
 * data that lacks the groups added later.
 */
using System;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    [Serializable()]
    public class AnalysisSetting : ICesModel<AnalysisSetting>, ISerializable
    {
        /// <summary>
        /// These fields are read directly, not through the lazy getters, by serialization, equality
        /// and cloning, so they keep null for groups nobody has accessed.
        /// </summary>
        private CtAnalysisSetting _ctSetting;
        private StandardCurveSetting _stdCurveSetting;
        private MeltAnalysisSetting _meltSetting;
        private HRMAnalysisSetting _HRMSetting;
        private SnpAnalysisSetting _snpSetting;
        private RqAnalysisSetting _rqSetting;

        public CtAnalysisSetting CtSetting
        {
            get
            {
                if (_ctSetting == null)
                    _ctSetting = new CtAnalysisSetting();
                return _ctSetting;
            }
        }

        /// <summary>
        /// Only the standard curve group can be replaced from outside; assigning null makes the
        /// next read create a fresh default instance.
        /// </summary>
        public StandardCurveSetting StdCurveSetting
        {
            get
            {
                if (_stdCurveSetting == null)
                    _stdCurveSetting = new StandardCurveSetting();
                return _stdCurveSetting;
            }
            set
            {
                _stdCurveSetting = value;
            }
        }

        public MeltAnalysisSetting MeltSetting
        {
            get
            {
                if (_meltSetting == null)
                    _meltSetting = new MeltAnalysisSetting();
                return _meltSetting;
            }
        }

        public HRMAnalysisSetting HRMSetting
        {
            get
            {
                if (_HRMSetting == null)
                    _HRMSetting = new HRMAnalysisSetting();
                return _HRMSetting;
            }
        }

        public SnpAnalysisSetting SnpSetting
        {
            get
            {
                if (_snpSetting == null)
                    _snpSetting = new SnpAnalysisSetting();
                return _snpSetting;
            }
        }

        public RqAnalysisSetting RqSetting
        {
            get
            {
                if (_rqSetting == null)
                    _rqSetting = new RqAnalysisSetting();
                return _rqSetting;
            }
        }

        public AnalysisSetting()
        {
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The schema number tells the reader which keys exist. The deserializing constructor
            // reads each group only when the stored schema is above the version that introduced
            // it. Keys are looked up by name, so the order of AddValue calls does not matter.
            const int schema = 5;
            info.AddValue("schema", schema);
            info.AddValue("CtSetting", _ctSetting);
            info.AddValue("MeltSetting", _meltSetting);
            info.AddValue("HRMSetting", _HRMSetting);
            info.AddValue("SnpSetting", _snpSetting);
            info.AddValue("RqSetting", _rqSetting);
            info.AddValue("StdCurveSetting", _stdCurveSetting);
        }

        /// <summary>
        /// Stops at the first group that differs; other must not be null because its fields are
        /// read directly.
        /// </summary>
        public bool AreEqual(AnalysisSetting other)
        {
            if (!CesModelHelper.AreEqual(_ctSetting, other._ctSetting)) return false;
            if (!CesModelHelper.AreEqual(_meltSetting, other._meltSetting)) return false;
            if (!CesModelHelper.AreEqual(_HRMSetting, other._HRMSetting)) return false;
            if (!CesModelHelper.AreEqual(_snpSetting, other._snpSetting)) return false;
            if (!CesModelHelper.AreEqual(_rqSetting, other._rqSetting)) return false;
            if (!CesModelHelper.AreEqual(_stdCurveSetting, other._stdCurveSetting)) return false;
            return true;
        }

        public AnalysisSetting DeepClone()
        {
            // The object initializer can set private fields because it runs inside the class, so
            // the clone gets copies of the raw fields, null ones included.
            return new AnalysisSetting()
            {
                _ctSetting = CesModelHelper.DeepClone(_ctSetting),
                _meltSetting = CesModelHelper.DeepClone(_meltSetting),
                _HRMSetting = CesModelHelper.DeepClone(_HRMSetting),
                _snpSetting = CesModelHelper.DeepClone(_snpSetting),
                _rqSetting = CesModelHelper.DeepClone(_rqSetting),
                _stdCurveSetting = CesModelHelper.DeepClone(_stdCurveSetting)
            };
        }

        protected AnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("AnalysisSetting diserialize.");
            // Example: data saved with schema 3 has SnpSetting and RqSetting but no
            // StdCurveSetting or HRMSetting. Those two stay null here and are created as defaults
            // on first read.
            var schema = info.GetInt32("schema");
            _ctSetting = info.GetValue<CtAnalysisSetting>("CtSetting");
            _meltSetting = info.GetValue<MeltAnalysisSetting>("MeltSetting");
            // Ct and Melt groups exist in every schema; each later group is guarded by the schema
            // that first wrote it.
            if (schema > 1)
            {
                _snpSetting = info.GetValue<SnpAnalysisSetting>("SnpSetting");
            }
            if (schema > 2)
            {
                _rqSetting = info.GetValue<RqAnalysisSetting>("RqSetting");
            }
            if (schema > 3)
            {
                _stdCurveSetting = info.GetValue<StandardCurveSetting>("StdCurveSetting");
            }
            if (schema > 4)
            {
                _HRMSetting = info.GetValue<HRMAnalysisSetting>("HRMSetting");
            }
        }
    }

    
}
