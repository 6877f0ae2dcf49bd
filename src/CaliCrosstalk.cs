/*
 * Groups the crosstalk calibration data: a collection of per-dye coefficients and a collection of
 * per-channel gain intensities, both created empty by the default constructor. Equality, cloning
 * and serialization each delegate to the two collections, which carry their own ICesModel and
 * serialization logic.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 串扰校正数据
    /// </summary>
    [Serializable]
    public class CaliCrosstalk : ICesModel<CaliCrosstalk>, ISerializable
    {
        private const int schema = 1;

        /// <summary>
        /// Get the DyeCoes collection.
        /// </summary>
        public DyeCoeCollection DyeCoes { get; private set; }

        /// <summary>
        /// Get or set the Gains property.
        /// </summary>
        public ChannelGainCollection Gains { get; private set; }

        public CaliCrosstalk()
        {
            DyeCoes = new DyeCoeCollection();
            Gains = new ChannelGainCollection();
        }
            
        #region ICesModel 成员

        public bool AreEqual(CaliCrosstalk other)
        {
            // Both collections must match for the objects to compare equal; the dye coefficients
            // are checked first, and a mismatch there returns without touching Gains.
            if (!DyeCoes.AreEqual(other.DyeCoes)) return false;
            if (!Gains.AreEqual(other.Gains)) return false;
            return true;
        }

        public CaliCrosstalk DeepClone()
        {
            return new CaliCrosstalk
            {
                DyeCoes = DyeCoes.DeepClone(),
                Gains = Gains.DeepClone(),
            };
        }

        #endregion

        #region ISerializable 成员

        protected CaliCrosstalk(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("CaliCrosstalk diserialize.");
            int originSchema = info.GetInt32("schema");
            // Each collection is read back under the same name it was written with in
            // GetObjectData; renaming one side alone breaks reading saved data.
            DyeCoes = info.GetValue<DyeCoeCollection>("DyeCoes");
            Gains = info.GetValue<ChannelGainCollection>("Gains");
        }
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("DyeCoes", DyeCoes);
            info.AddValue("Gains", Gains);
        }
        #endregion
    }
}
