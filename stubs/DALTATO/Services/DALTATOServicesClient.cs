// Stand-in for the maker's client of its services server (the server that runs the maker's
// processes on other systems, not rebuilt): posts the named service and its parameters as JSON
// to the server and fails when the server does not answer with success.
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace DALTATO.Services
{
    public class DALTATOServicesClient
    {
        private readonly string _serverUrl;

        public DALTATOServicesClient(string serverUrl)
        {
            _serverUrl = serverUrl;
        }

        /// <summary>
        /// Runs the service on the server: POST {serverUrl}api/Services/{serviceName} with the
        /// parameters as the JSON body.
        /// </summary>
        public void Execute(string serviceName, IDictionary<string, string> parameters)
        {
            if (string.IsNullOrEmpty(_serverUrl))
                throw new InvalidOperationException("The services server address is not set.");

            string url = (_serverUrl.EndsWith("/") ? _serverUrl : _serverUrl + "/") + "api/Services/" + Uri.EscapeDataString(serviceName);
            using var client = new HttpClient();
            using var content = new StringContent(JsonConvert.SerializeObject(parameters ?? new Dictionary<string, string>()), Encoding.UTF8, "application/json");
            using var response = client.PostAsync(url, content).GetAwaiter().GetResult();

            if (!response.IsSuccessStatusCode)
                throw new InvalidOperationException($"The service {serviceName} failed on the services server ({(int)response.StatusCode}).");
        }
    }
}
