/*
 * Holds the parts of a name plus initials and a display form, with a Copy method that carries over
 * all seven fields.
 */
namespace Melralix.Models.Contact
{
  public interface IName
  {
    string First { get; set; }
    string Last { get; set; }
    string Additional { get; set; }
    string Prefix { get; set; }
    string Suffix { get; set; }
    string Initials { get; set; }
    string Display { get; set; }
  }

  public class Name : IName
  {
    public string First { get; set; }
    public string Last { get; set; }
    public string Additional { get; set; }
    public string Prefix { get; set; }
    public string Suffix { get; set; }
    public string Initials { get; set; }
    public string Display { get; set; }

    /// <summary>
    /// Sets only the five name parts; Initials and Display stay null unless they are assigned
    /// afterwards.
    /// </summary>
    public Name(string first, string last, string additional,
                string prefix, string suffix)
    {
      First = first;
      Last = last;
      Additional = additional;
      Prefix = prefix;
      Suffix = suffix;
    }

    /// <summary>
    /// Gives the five parts empty strings, but Initials and Display still start null.
    /// </summary>
    public Name()
    {
      First = "";
      Last = "";
      Additional = "";
      Prefix = "";
      Suffix = "";
    }

    public Name Copy()
    {
      // Initials and Display go through an object initializer because no constructor takes them;
      // without it, the copy would have both null.
      return new Name(First, Last, Additional, Prefix, Suffix) { Initials = Initials, Display = Display };
    }
  }
}
