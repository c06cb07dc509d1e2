/*
 * Returns five randomly built sample weather forecasts from a GET on the controller-name route,
 * using no workflow services.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace API.Workflow.Controllers
{
    [ApiController]
    [Route("[controller]")]
    public class WeatherForecastController : ControllerBase
    {
        private static readonly string[] Summaries = new[]
        {
            "Workflow_Freezing", "Workflow_Bracing", "Workflow_Chilly", "Workflow_Cool", "Workflow_Mild", "Workflow_Warm", "Workflow_Balmy", "Workflow_Hot", "Workflow_Sweltering", "Workflow_Scorching"
        };

        private readonly ILogger<WeatherForecastController> _logger;

        public WeatherForecastController(ILogger<WeatherForecastController> logger)
        {
            _logger = logger;
        }

        [HttpGet]
        public IEnumerable<WeatherForecast> Get()
        {
            var rng = new Random();
            // Indexes 1 to 5 give dates from tomorrow to five days ahead. Random.Next(-20, 55)
            // excludes its upper bound, so TemperatureC ranges from -20 to 54. The summary index
            // runs from 0 to 9 over the ten labels.
            return Enumerable.Range(1, 5).Select(index => new WeatherForecast
            {
                Date = DateTime.Now.AddDays(index),
                TemperatureC = rng.Next(-20, 55),
                Summary = Summaries[rng.Next(Summaries.Length)]
            })
            .ToArray();
        }
    }
}
