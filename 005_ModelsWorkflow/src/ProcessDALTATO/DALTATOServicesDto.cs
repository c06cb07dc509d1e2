/*
 * Names a service and passes its parameters as string key and value pairs.
 */
using System.Collections.Generic;

namespace Models.Workflow.ProcessDALTATO
{
    public class DALTATOServicesDto
    {
        public string ServiceName { get; set; }
        public Dictionary<string, string> Parameters { get; set; }
    }
}
