/*
 * A device serial number and run status, together with its detailed status.
 */
namespace Qualero.LineGene.Models.Http
{
    public class HttpEquipment
    {
        public string device_sn { get; set; }
        public int run_status { get; set; }

        public HttpDeviceStatus device_status { get; set; }
    }
}
