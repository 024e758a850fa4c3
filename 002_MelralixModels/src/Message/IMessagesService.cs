/*
 * Contract to fetch messages, delete them or mark them read by ID, singly or in batches, and set
 * the message box status with a welcome message.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Melralix.Models.Message
{
  public interface IMessagesService
  {
    Task<IEnumerable<IMessageItem>> FetchItems();
    void DeleteMessage(int[] messageIDs);
    void MarkRead(int[] messageIDs);
    void MarkRead(int messageID);
    void MessageBoxStatusSet(bool enabled, string welcomeMessage);
  }
}
