/*
 * Contract for a contact record's fields plus a Copy method that returns another IContactItem.
 */
using System;

using Melralix.Models.Contact;

namespace Melralix.Models.Contact
{
  public interface IContactItem
  {
    int ID { get; set; }
    Name Name { get; set; }
    PhoneNumber PhoneNumber { get; set; }
    String Photo { get; set; }
    bool IsFavorite { get; set; }
    int Version { get; set; }

    IContactItem Copy();
  }
}
