/*
 * Describes one directory listing: its name, phone, address text, an image string, flags, and its
 * business type, category and location.
 */
using System;

namespace Melralix.Models.Directory
{
  public interface IDirectoryItem
  {
    int ID { get; set; }
    string Name { get; set; }
    string City { get; set; }
    string PhoneNumber { get; set; }
    string StreetAddress { get; set; }
    string ZipCode { get; set; }
    string ImageString { get; set; }
    bool LoginRequired { get; set; }
    bool Featured { get; set; }
    IBusinessType Type { get; set; }
    IBusinessCategory Category { get; set; }
    IBusinessLocation Location { get; set; }
    bool HasChildren { get; set; }
  }

  public class DirectoryItem : IDirectoryItem
  {
    public int ID { get; set; }
    public string Name { get; set; }
    public string City { get; set; }
    public string PhoneNumber { get; set; }
    public string StreetAddress { get; set; }
    public string ZipCode { get; set; }
    public string ImageString { get; set; }
    public bool LoginRequired { get; set; }
    public bool Featured { get; set; }
    /// <summary>
    /// These are typed as interfaces, so any IBusinessType, IBusinessCategory or IBusinessLocation
    /// can be assigned, not only the classes the constructor creates.
    /// </summary>
    public IBusinessType Type { get; set; }
    public IBusinessCategory Category { get; set; }
    public IBusinessLocation Location { get; set; }
    public bool HasChildren { get; set; }

    /// <summary>
    /// Creates empty Type, Category and Location objects so their members can be read on a new
    /// item, for example Type.ID is 0 and Type.Name is empty; every string property of the item
    /// itself, including Name, stays null.
    /// </summary>
    public DirectoryItem()
    {
      Type = new BusinessType();
      Category = new BusinessCategory();
      Location = new BusinessLocation();
    }
  }
}
