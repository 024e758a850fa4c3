/*
 * Holds a directory listing's latitude and longitude as doubles; the parameterless constructor
 * leaves both at 0.
 */
namespace Melralix.Models.Directory
{
  public interface IBusinessLocation
  {
    double Latitude { get; set; }
    double Longitude { get; set; }
  }

  public class BusinessLocation : IBusinessLocation
  {
    public double Latitude { get; set; }
    public double Longitude { get; set; }

    public BusinessLocation(double latitude, double longitude)
    {
      Latitude = latitude;
      Longitude = longitude;
    }

    public BusinessLocation()
    {
    }
  }
}
