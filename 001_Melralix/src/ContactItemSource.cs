/*
 * Holds a pending single-contact lookup result alongside a lock object.
 */
using CompletionSource = System.Threading.Tasks.TaskCompletionSource<Melralix.Models.Contact.IContactItem>;

internal class ContactItemSource
{
   public CompletionSource completionSource;
   public object @lock = new object();
}
