/*
 * A well with its name, its sample id and the tasks measured in it.
 */
using System.Collections.Generic;

namespace Qualero.LineGene.Models.Http
{
    public class HttpWells
    {
        public string name { get; set; }
        public string sample_id { get; set; }
        public List<HttpTasks> tasks { get; set; }
    }
}
