/*
 * Lists column identifier strings used as lookup keys; each field's text equals its field name, so
 * code can name a column by field instead of by literal.
 */
namespace Qualero.LineGene.Models
{
    /// <summary>
    /// The fields are static readonly rather than const, so they cannot be reassigned, but they are
    /// not compile-time constants and cannot serve as switch case labels or attribute arguments.
    /// </summary>
    public static class KnownColumns
    {
        /// <summary>
        /// Changing a value's text changes the key that every user of the field looks up, so
        /// entries keyed by the old text would no longer match.
        /// </summary>
        public static readonly string SampleId = "SampleId";
        public static readonly string SampleName = "SampleName";
        public static readonly string Color = "Color";
        public static readonly string TestItem = "TestItem";
        public static readonly string Ct = "Ct";
        public static readonly string StandardConcentration = "StandardConcentration";
        public static readonly string CalculatedConcentration = "CalculatedConcentration";
        public static readonly string ReferenceConcentration = "ReferenceConcentration";
        public static readonly string ConcentrationConclusion = "ConcentrationConclusion";
        public static readonly string Assay = "Assay";
        public static readonly string ConcentrationUnit = "ConcentrationUnit";
        public static readonly string ReportDate = "ReportDate";
        public static readonly string ReportName = "ReportName";
        public static readonly string HospitalName = "HospitalName";
        public static readonly string Fluorescence = "Fluorescence";
        public static readonly string FileName = "FileName";
        public static readonly string SamplingTime = "SamplingTime";

        /* UserInfo */
        public static readonly string Name = "Name";
        public static readonly string Age = "Age";
        public static readonly string Sex = "Sex";
        /* End UerInfo */

        public static readonly string Well = "Well";

        /// <summary>
        /// Txt-suffixed keys are different strings from their counterparts without the suffix, so
        /// each needs its own entry wherever columns are mapped.
        /// </summary>
        public static readonly string Genotype = "Genotype";
        public static readonly string AqTestResult = "AqTestResult";
        public static readonly string AqReferenceValue = "AqReferenceValue";
        public static readonly string AqConclusion = "AqConclusion";
        public static readonly string MeltResult = "MeltResult";
        public static readonly string MeltReference = "MeltReference";
        public static readonly string MeltConclusion = "MeltConclusion";
        public static readonly string QualityReference = "QualityReference";
        public static readonly string QualityResult = "QualityResult";
        public static readonly string QualityResultTxt = "QualityResultTxt";
        public static readonly string QualityReferenceTxt = "QualityReferenceTxt";

        public static readonly string MeltResultTxt = "MeltResultTxt";

        public static readonly string MeltReferenceTxt = "MeltReferenceTxt";

        /// <summary>
        /// These Ct-based keys differ from AqTestResult and AqReferenceValue, so a lookup by one
        /// never finds a value stored under the other.
        /// </summary>
        public static readonly string AqCtResult = "AqCtResult";
        public static readonly string AqReferenceCtValue = "AqReferenceCtValue";

        /* Blood Test */
        public static readonly string Department = "Department";

        public static readonly string BedNo = "BedNo";
        public static readonly string Doctor = "Doctor";
        public static readonly string Dye = "Dye";
        /* End Blood Test */
    }
}
