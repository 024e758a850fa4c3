/*
 * Contract for contact operations: fetch all contacts or one by ID, add one and get an
 * IContactItem back, and delete or edit one and get an HTTP status back.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace Melralix.Models.Contact
{
  public interface IContactsService
  {
    Task<IEnumerable<IContactItem>> FetchList();
    Task<IContactItem> FetchItem(int contactID);
    Task<IContactItem> AddItem(IContactItem contact);
    Task<HttpStatusCode> DeleteItem(int contactID);
    Task<HttpStatusCode> EditItem(IContactItem contact);
  }
}
