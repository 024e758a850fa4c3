/*
 * Wraps a string so that two items are equal, and hash alike, when their values are equal.
 */
namespace Melralix.Models.Common
{
  public class StringItem
  {
    public string Value { get; set; }

    public StringItem(string value)
    {
      Value = value;
    }

    public override bool Equals(object obj)
    {
      var that = obj as StringItem;
      // Calls Equals on this item's own Value, so it throws when Value is null.
      return (that != null) && Value.Equals(that.Value);
    }

    public override int GetHashCode()
    {
      return Value.GetHashCode();
    }
  }
}
