/*
 * A plain forecast record whose Fahrenheit value is computed on read.
 */
using System;

namespace API.Workflow
{
    public class WeatherForecast
    {
        public DateTime Date { get; set; }

        public int TemperatureC { get; set; }

        /// <summary>
        /// Truncates, so 20 °C gives 32 + 35 = 67, not 68.
        /// </summary>
        public int TemperatureF => 32 + (int)(TemperatureC / 0.5556);

        public string Summary { get; set; }
    }
}
