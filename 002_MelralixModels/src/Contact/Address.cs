/*
 * Holds a street, city and zip code, with a Copy method that produces an independent duplicate.
 */
namespace Melralix.Models.Contact
{
  public interface IAddress
  {
    string Street { get; set; }
    string City { get; set; }
    string ZipCode { get; set; }
  }

  public class Address : IAddress
  {
    public string Street { get; set; }
    public string City { get; set; }
    public string ZipCode { get; set; }

    public Address(string street, string city, string zipCode)
    {
      Street = street;
      City = city;
      ZipCode = zipCode;
    }

    /// <summary>
    /// Starts all three fields as empty strings rather than null, so they can be read or
    /// concatenated at once.
    /// </summary>
    public Address()
    {
      Street = "";
      City = "";
      ZipCode = "";
    }

    public Address Copy()
    {
      return new Address(Street, City, ZipCode);
    }
  }
}
