/*
 * Template commands valued by character codes, so GetTemplates is 97 ('a').
 */
namespace Qualero.LineGene.Models
{
    public enum TemplateManageType
    {
        GetTemplates = 'a',
        DownloadTemplate = 'b',
        DeleteTemplate = 'c',
        SaveTemplate = 'd',
        UploadTemplate = 'e'
    }
}
