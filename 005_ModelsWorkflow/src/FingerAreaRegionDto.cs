/*
 * Holds one geographic point as latitude and longitude doubles.
 */
namespace Models.Workflow
{
    public class FingerAreaRegionDto
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
