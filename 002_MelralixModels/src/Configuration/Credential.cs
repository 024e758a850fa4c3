/*
 * Holds a realm, a user name and a password as one credential, the element type of the
 * configuration's credential list.
 */
namespace Melralix.Models.Configuration
{
  public interface ICredential
  {
    string Realm { get; set; }
    string UserName { get; set; }
    string Password { get; set; }
  }

  public class Credential : ICredential
  {
    public string Realm { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }

    public Credential(string realm, string userName, string password)
    {
      Realm = realm;
      UserName = userName;
      Password = password;
    }
  }
}
