/*
 * Operation codes 97 to 104 for listing, transferring, deleting, recovering and saving
 * experiments.
 */
namespace Qualero.LineGene.Models
{
    public enum ExperManageType
    {
        GetExpers = 97,
        DeleteExper = 98,
        DownloadExper = 99,
        UploadExper = 100,
        ClearExper = 101,
        RecoverExper = 102,
        RealDeleteExper = 103,
        SaveExper =104,
    };
}
