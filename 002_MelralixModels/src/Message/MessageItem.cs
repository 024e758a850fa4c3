/*
 * Holds one message with its ID, sender name and address, date, unread and media flags, and text,
 * behind IMessageItem.
 */
using System;

using Melralix.Models.Common;

namespace Melralix.Models.Message
{
  public interface IMessageItem
  {
    int ID { get; set; }
    String Name { get; set; }
    String Address { get; set; }
    String From { get; set; }
    DateTime Date { get; set; }
    bool Unread { get; set; }
    bool Media { get; set; }
    String Message { get; set; }    
  }

  public class MessageItem : IMessageItem
  {
    public int ID { get; set; }
    public String Name { get; set; }
    public String Address { get; set; }
    public String From { get; set; }
    public DateTime Date { get; set; }
    public bool Unread { get; set; }
    public bool Media { get; set; }
    public String Message { get; set; }

    /// <summary>
    /// Assigns all eight properties positionally; name, address, from and message are all strings,
    /// so passing them in the wrong order still compiles.
    /// </summary>
    public MessageItem(int id, String name, String address, String from, DateTime date, bool unread, bool media, String message)
    {
      ID = id;
      Name = name;
      Address = address;
      From = from;
      Date = date;
      Unread = unread;
      Media = media;
      Message = message;
    }
  }
}
