/*
 * Keeps standard curves imported from another experiment file. ImportedAssays groups the imported
 * curves by assay, and UsedAssays lists the assays of this run that draw on them, each linked to
 * one imported assay through ImportedAssayId. The lookup methods treat the curves of all used
 * assays as one flat list of extra wells laid out in UsedAssays order, and convert between a flat
 * index and a used assay plus curve pair. Loading a schema 1 stream rebuilds this two-level layout
 * from older flat collections. ImportedStdCurveCollection is a cloneable, serializable list of
 * curve items built on CesCollection.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Qualero.LineGene.Models.DiscardModels;

namespace Qualero.LineGene.Models
{
    [Serializable]
    //需保存到结果文件中的模型类
    public class ImportedStdCurveSetting : ICesModel<ImportedStdCurveSetting>, ISerializable
    {
        /// <summary>
        /// Schema 2 streams carry ImportedAssays and UsedAssays directly; the constructor converts
        /// schema 1 data instead.
        /// </summary>
        const int schema = 2;

        public string ExperimentName { get; set; }

        public string FileName { get; set; }

        private ImportedStdCurveAssayCollection _importedAssays;
        public ImportedStdCurveAssayCollection ImportedAssays
        {
            get
            {
                // Created on first access, so the property never returns null, though the backing
                // field stays null until then.
                if (_importedAssays == null) _importedAssays = new ImportedStdCurveAssayCollection();
                return _importedAssays;
            }
        }

        private ImportedStdCurveUsedAssayCollection _usedAssays;

        public ImportedStdCurveUsedAssayCollection UsedAssays
        {
            get
            {
                if (_usedAssays == null) _usedAssays = new ImportedStdCurveUsedAssayCollection();
                return _usedAssays;
            }
        }

        public ImportedStdCurveSetting()
        { }

        public bool AreEqual(ImportedStdCurveSetting other)
        {
            if (this.ExperimentName != other.ExperimentName || this.FileName != other.FileName)
            {
                return false;
            }

            // Compares the backing fields rather than the properties, so checking equality does
            // not create empty collections.
            if (!CesModelHelper.AreEqual(this._importedAssays, other._importedAssays)) return false;

            if (!CesModelHelper.AreEqual(this._usedAssays, other._usedAssays)) return false;

            return true;
        }

        public ImportedStdCurveSetting DeepClone()
        {
            var result = (ImportedStdCurveSetting)this.MemberwiseClone();
            // MemberwiseClone shares the collection instances, so both are replaced with deep
            // copies.
            result._importedAssays = CesModelHelper.DeepClone(this._importedAssays);
            result._usedAssays = CesModelHelper.DeepClone(this._usedAssays);
            return result;
        }

        #region 序列化和反序列化

        protected ImportedStdCurveSetting(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("ImportedStdCurveSetting diserialize.");
            var _sch = info.GetInt32("schema");

            this.ExperimentName = info.GetString("ExperimentName");
            this.FileName = info.GetString("FileName");

            if (_sch == 1)
            {
                #region 老的序列化整理

                // Schema 1 stored a flat list of imported curves and a list of used curves that
                // referred to imported curves by index.
                var oldImportedStdCurve = info.GetValue<DiscardModels.ImportedStdCurveCollection>("ImportedStdCurves");
                var oldUsedStdCurve = info.GetValue<DiscardModels.ImportedStdCurveUsedCollection>("UsedStdCurves");
                var map = new System.Collections.Generic.Dictionary<short, short>();
                ImportedStdCurveAssay cursor = null;
                short assayIndex = 0;
                // Consecutive old curves with the same detector, dye and assay name are folded
                // into one ImportedStdCurveAssay, with ids counting from 1. Example: names D1, D1,
                // D2 give assay 1 with two curves and assay 2 with one; a D1 coming after D2 would
                // start a third assay.
                foreach (var o in oldImportedStdCurve)
                {
                    if (cursor == null || cursor.DetectorName != o.DetectorName || cursor.DyeName != o.DyeName || cursor.AssayName != o.AssayName)
                    {
                        cursor = new ImportedStdCurveAssay()
                        {
                            AssayId = ++assayIndex,
                            DetectorName = o.DetectorName,
                            DyeName = o.DyeName,
                            AssayName = o.AssayName,
                        };
                        this.ImportedAssays.Add(cursor);
                    }
                    cursor.Curves.Add(new ImportedStdCurveItem()
                    {
                        Assay = cursor,
                        Concentration = o.Concentration,
                        BaselineStart = o.BaselineStart,
                        BaselineEnd = o.BaselineEnd,
                        BaselineGradient = o.BaselineGradient,
                        Intensities = o.Intensities,
                    });
                    // Records which new assay each old curve index went into; a repeated old index
                    // makes Dictionary.Add throw.
                    map.Add(o.Index, cursor.AssayId);
                }

                foreach (var o in oldUsedStdCurve)
                {
                    // Each old used curve becomes a used assay linked to the assay that now holds
                    // the curve it pointed at; an index not recorded in the map throws
                    // KeyNotFoundException.
                    var usedAssay = new ImportedStdCurveUsedAssay()
                    {
                        DetectorName = o.DetectorName,
                        ChannelIndex = o.ChannelIndex,
                        AssayName = o.AssayName,
                        ImportedAssayId = map[o.ImportedCurveIndex],
                    };
                    this.UsedAssays.Add(usedAssay);
                }

                #endregion 老的序列化整理
            }
            else
            {
                // Assigned to the backing fields; a stored null is replaced by an empty collection
                // the first time the property is read.
                this._importedAssays = info.GetValue<ImportedStdCurveAssayCollection>("ImportedAssays");
                this._usedAssays = info.GetValue<ImportedStdCurveUsedAssayCollection>("UsedAssays");
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("ExperimentName", this.ExperimentName);
            info.AddValue("FileName", this.FileName);

            // Written through the properties, so an empty collection is stored rather than null.
            info.AddValue("ImportedAssays", this.ImportedAssays);
            info.AddValue("UsedAssays", this.UsedAssays);
        }

        #endregion 序列化和反序列化

        /// <summary>
        /// 按孔位获取未知样本荧光出曲线
        /// </summary>
        /// <param name="exWellIndex">孔位</param>
        /// <returns></returns>
        public ImportedStdCurveUsedAssay GetUsedAssay(int exWellIndex)
        {
            ImportedStdCurveItem p;
            ImportedStdCurveUsedAssay r;
            // Both single-result lookups share one walk and keep only the output they need.
            this.GetImportedStdCurveAndUsedAssay(exWellIndex, out p, out r);
            return r;
        }

        /// <summary>
        /// 按孔位获取未知样本荧光出曲线
        /// </summary>
        /// <param name="exWellIndex">孔位</param>
        /// <returns></returns>
        public ImportedStdCurveItem GetImportedStdCurve(int exWellIndex)
        {
            ImportedStdCurveItem p;
            ImportedStdCurveUsedAssay r;
            this.GetImportedStdCurveAndUsedAssay(exWellIndex, out p, out r);
            return p;
        }

        public void GetImportedStdCurveAndUsedAssay(int exWellIndex, out ImportedStdCurveItem importedStdCurve, out ImportedStdCurveUsedAssay usedAssay)
        {
            importedStdCurve = null;
            usedAssay = null;
            // Subtracts each used assay's curve count from the flat index until it falls inside
            // one block. Example: used assays A with 3 curves and B with 2, index 4: A leaves 1,
            // then B yields B.Curves[1]. An index at or past the total leaves both outputs null.
            foreach (var assay in this.UsedAssays)
            {
                var imported = this.GetImportedAssay(assay);
                int length = imported.Curves.Count;
                if (exWellIndex >= length)
                {
                    exWellIndex -= length;
                    continue;
                }

                importedStdCurve = imported.Curves[exWellIndex];
                usedAssay = assay;
                break;
            }
        }

        /// <summary>
        /// 获取使用的荧光出曲线，在孔位中的起始位置
        /// </summary>
        /// <param name="usedAssay">使用的荧光检测曲线</param>
        /// <returns></returns>
        public int GetExWellIndex(ImportedStdCurveUsedAssay usedAssay)
        {
            int index = 0;
            foreach (var item in this.UsedAssays)
            {
                // Reference comparison; until the match is found the index sums the curve counts
                // of the used assays before it, so with A holding 3 curves B starts at 3.
                if (usedAssay == item)
                {
                    return index;
                }
                else
                {
                    var imported = this.GetImportedAssay(item);
                    if (imported == null)
                    {
                        // An earlier used assay that links to no imported assay has no known
                        // width, so the offset cannot be computed.
                        throw new Exception("Cannot find imported assay.");
                    }
                    index += imported.Curves.Count;
                }
            }

            // Reached when usedAssay is not in UsedAssays.
            throw new Exception("Unknown ImportedStdCurveUsedAssay.");
        }

        /// <summary>
        /// 获取使用的荧光出曲线，在孔位中的位置
        /// </summary>
        /// <param name="usedAssay">使用的荧光检测曲线</param>
        /// <returns></returns>
        public int GetExWellIndex(ImportedStdCurveUsedAssay usedAssay, ImportedStdCurveItem importedStdCurve)
        {
            var imported = this.GetImportedAssay(usedAssay);

            // Block start of the used assay plus the curve's position inside its imported assay;
            // B's second curve with B starting at 3 gives 4, the inverse of
            // GetImportedStdCurveAndUsedAssay.
            return this.GetExWellIndex(usedAssay) + imported.Curves.IndexOf(importedStdCurve);
        }

        /// <summary>
        /// 获取曲线的点数
        /// </summary>
        /// <returns></returns>
        public int GetSamplingCycleCount()
        {
            // Uses the intensity length of the first curve of the first non-empty imported assay
            // as the count for the whole setting; with no curves anywhere it is 0.
            var assay = this.ImportedAssays.Where(x => x.Curves.Count > 0).FirstOrDefault();
            if (assay == null) return 0;

            return assay.Curves.First().Intensities.Count();
        }

        /// <summary>
        /// 获取使用的荧光检测曲线
        /// </summary>
        /// <param name="usedAssay"></param>
        /// <returns></returns>
        public ImportedStdCurveAssay GetImportedAssay(ImportedStdCurveUsedAssay usedAssay)
        {
            // Matches on AssayId and returns null when no imported assay carries that id, as with
            // a used assay still at its default of -1.
            return this.ImportedAssays.FirstOrDefault(x => x.AssayId == usedAssay.ImportedAssayId);
        }
    }

    [Serializable]
    //需保存到结果文件中的模型类
    public class ImportedStdCurveCollection : CesCollection<ImportedStdCurveItem>, ICesModel<ImportedStdCurveCollection>, ISerializable
    {
        public ImportedStdCurveCollection()
        { }

        #region 克隆

        /// <summary>
        /// Items are copied into a fresh collection through the base class helper.
        /// </summary>
        public ImportedStdCurveCollection DeepClone()
        {
            var result = new ImportedStdCurveCollection();
            base.InternalClone(result);

            return result;
        }

        public bool AreEqual(ImportedStdCurveCollection other)
        {
            return base.InternalEquals(other);
        }

        #endregion 克隆

        #region 序列化和反序列化

        /// <summary>
        /// Item loading is left entirely to the CesCollection serialization constructor.
        /// </summary>
        protected ImportedStdCurveCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion 序列化和反序列化
    }
}
