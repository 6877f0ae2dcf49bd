/*
 * Outcomes of checking whether a run may start, where Success is zero and the default.
 */
namespace Qualero.LineGene.Models
{
    public enum StartRunCheckResult
    {
        Success,
        DiagnosisVersion,
        HasResult,
        RunRequired,
        NotConnectUpper,
        NotLogin,
        NotConnectInstrument,
        NoRunPermission,
        InstrumentIsBusy,
        CanNotConnectUpper,
        CanNotAutoLogin,
        CanNotConnectSuitableInstrument
    }
}
