/*
 * Carries one location check record for an employee: the check time, latitude and longitude, a
 * check type byte, the device id and an optional area code.
 */
using System;

namespace Models.Workflow
{
    public class FingerAreaCheckPointLogDto
    {
        public int FingerAreaCheckPointLogCode { get; set; }
        public int EmployeeCode { get; set; }
        public int? FingerAreaCode { get; set; }
        public DateTime CheckDateTime { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public byte CheckType { get; set; }
        public string DeviceId { get; set; }
    }
}
