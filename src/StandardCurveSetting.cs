/*
 * Chooses whether the standard curve comes from imported settings and holds those imported
 * settings. The imported settings are created on first access and can be discarded with
 * ClearImportedSetting. Equality, cloning and serialization use the backing field, so an instance
 * whose imported settings were never read keeps them null.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class StandardCurveSetting : ICesModel<StandardCurveSetting>, ISerializable
    {
        private ImportedStdCurveSetting _importedSetting;

        private const int schema = 1;

        public bool IsUsedImportedSetting { get; set; }

        public ImportedStdCurveSetting ImportedSetting
        {
            get
            {
                // A fresh default is created on first read and also after ClearImportedSetting.
                if (_importedSetting == null)
                {
                    _importedSetting = new ImportedStdCurveSetting();
                }
                return _importedSetting;
            }
        }

        public StandardCurveSetting()
        { }

        #region ICesModel<StandardCurveSetting> Members

        public bool AreEqual(StandardCurveSetting other)
        {
            if (IsUsedImportedSetting != other.IsUsedImportedSetting)
                return false;
            // The backing fields are compared, so the comparison does not create settings on
            // either side.
            if (!CesModelHelper.AreEqual(_importedSetting, other._importedSetting))
                return false;

            return true;
        }

        public StandardCurveSetting DeepClone()
        {
            // MemberwiseClone copies the flag and shares the imported settings, so that reference
            // is then replaced with a deep copy.
            var clone = (StandardCurveSetting)MemberwiseClone();
            clone._importedSetting = CesModelHelper.DeepClone(_importedSetting);
            return clone;
        }

        #endregion

        #region ISerializable Members

        protected StandardCurveSetting(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("StandardCurveSetting diserialize.");
            var schema = info.GetInt32("schema");

            IsUsedImportedSetting = info.GetBoolean("IsUsedImportedSetting");

            // Reads the stored settings as they were written, which may be null if they were never
            // created.
            _importedSetting = info.GetValue<ImportedStdCurveSetting>("ImportedSetting");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("IsUsedImportedSetting", IsUsedImportedSetting);

            info.AddValue("ImportedSetting", _importedSetting);
        }

        #endregion

        /// <summary>
        /// 清理原本导入的标准曲线
        /// </summary>
        public void ClearImportedSetting()
        {
            // Only the settings are dropped and IsUsedImportedSetting keeps its value; the next
            // read of ImportedSetting returns a new default object.
            _importedSetting = null;
        }
    }
}
