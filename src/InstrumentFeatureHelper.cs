/*
 * Capability checks derived from InstrumentFeature.Version and plate type. For example, version 4
 * on Pt16 is fast, continuous-capture and without PMT sensitivity. It is not three-ladder, because
 * that needs Pt96 with version 3 or 4.
 */
using System;


namespace Qualero.LineGene.Models
{
    public static class InstrumentFeatureHelper
    {
        public static bool IsOpenOrCloseCoverEnabled(this InstrumentFeature feature)
        {
            // True for version 2 and above; Is2014MachineType uses the same test.
            return feature.Version >= 2;
        }
        public static bool Is2014MachineType(this InstrumentFeature feature)
        {
            return feature.Version >= 2;
        }
        public static bool IsTempThreeLadderSupported(this InstrumentFeature feature)
        {
            return IsTempThreeLadderSupported(feature.PlateType, feature.Version);
        }
        public static bool IsTempThreeLadderSupported(PlateType plateType,byte instrumentVersion)
        {
            return (instrumentVersion == 3 || instrumentVersion == 4) &&
                    PlateType.Pt96.Equals(plateType);
        }
        public static bool IsFastMachine(this InstrumentFeature feature)
        {
            // True for any Pt16 plate whatever the version, and for version 4 on any plate.
            return feature.PlateType.AreEqual(PlateType.Pt16) ||
                   feature.Version == 4;
        }
        public static bool IsContinueCaptureMachine(this InstrumentFeature feature)
        {
            return feature.Version == 4;
        }

        public static bool IsNoPMTsensitivity(this InstrumentFeature feature)
        {
            return feature.Version == 5||feature.Version == 4;
        }
       
    }
}
