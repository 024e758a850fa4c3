/*
 * Holds a typed phone number with its own GUID string ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melralix.Models.Contact
{
  public enum PhoneNumberType
  {
    Sip,
    Pstn,
    Txt_phone,
    SpeedDial
  }

  public interface IPhoneNumber
  {
    PhoneNumberType Type { get; set; }
    string Number { get; set; }
    string ID { get; set; }
  }

  public class PhoneNumber : IPhoneNumber
  {
    public PhoneNumberType Type { get; set; }
    public string Number { get; set; }
    public string ID { get; set; }

    /// <summary>
    /// Builds a new sequence on each read, in declaration order: Sip, Pstn, Txt_phone, SpeedDial.
    /// </summary>
    public IEnumerable<PhoneNumberType> TypeValues
    {
      get
      {
        return Enum.GetValues(typeof(PhoneNumberType)).Cast<PhoneNumberType>();
      }
    }

    public PhoneNumber(PhoneNumberType type, string number)
    {
      Type = type;
      Number = number;
      // A fresh GUID is drawn for each instance, so two numbers with the same type and text still
      // have different IDs.
      ID = System.Guid.NewGuid().ToString();
    }

    public PhoneNumber()
    {
      Type = PhoneNumberType.Sip;
      Number = "";
      ID = System.Guid.NewGuid().ToString();
    }

    public PhoneNumber Copy()
    {
      // Keeps Type and Number, but the constructor gives the copy a new ID, so it never matches
      // the original by ID.
      return new PhoneNumber(Type, Number);
    }
  }
}
