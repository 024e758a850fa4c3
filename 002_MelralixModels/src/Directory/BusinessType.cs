/*
 * Pairs an integer ID with a business type name; without arguments, ID is 0 and Name is empty.
 */
namespace Melralix.Models.Directory
{
  public interface IBusinessType
  {
    int ID { get; set; }
    string Name { get; set; }
  }

  public class BusinessType : IBusinessType
  {
    public int ID { get; set; }
    public string Name { get; set; }

    public BusinessType(int id, string name)
    {
      ID = id;
      Name = name;
    }

    public BusinessType()
    {
      Name = "";
    }
  }
}
