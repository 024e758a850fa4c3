/*
 * Pairs an integer ID with a category name; the parameterless constructor leaves ID at 0 and Name
 * empty.
 */
namespace Melralix.Models.Directory
{
  public interface IBusinessCategory
  {
    int ID { get; set; }
    string Name { get; set; }
  }

  public class BusinessCategory : IBusinessCategory
  {
    public int ID { get; set; }
    public string Name { get; set; }

    public BusinessCategory(int id, string name)
    {
      ID = id;
      Name = name;
    }

    public BusinessCategory()
    {
      Name = "";
    }
  }
}
