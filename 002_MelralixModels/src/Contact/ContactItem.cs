/*
 * Represents one contact with a name, a phone number, a photo string, a favorite flag and a
 * version number.
 */
using System;

namespace Melralix.Models.Contact
{
  public class ContactItem : IContactItem
  {
    public int ID { get; set; }
    public Name Name { get; set; }
    public PhoneNumber PhoneNumber { get; set; }
    public String Photo { get; set; }
    public bool IsFavorite { get; set; }
    public int Version { get; set; }

    public ContactItem(int id, Name name, PhoneNumber phoneNumber, String photo,
                       bool isFavorite, int version = 1)
    {
      ID = id;
      Name = name;
      PhoneNumber = phoneNumber;
      Photo = photo;
      IsFavorite = isFavorite;
      Version = version;
    }

    /// <summary>
    /// Starts with ID 0, Version 1, and non-null empty Name and PhoneNumber objects; Copy calls
    /// Copy on both of them, so it would throw if either were null.
    /// </summary>
    public ContactItem()
    {
      ID = 0;
      Name = new Name();
      PhoneNumber = new PhoneNumber();
      Photo = "";
      IsFavorite = false;
      Version = 1;
    }

    /// <summary>
    /// Copies Name and PhoneNumber as well, so edits to the copy's nested objects don't reach the
    /// original; note that the copied PhoneNumber gets a new ID.
    /// </summary>
    public IContactItem Copy()
    {
      var name = Name.Copy();
      var phoneNumber = PhoneNumber.Copy();
      return new ContactItem(ID, name, phoneNumber, Photo, IsFavorite, Version);
    }
  }
}
