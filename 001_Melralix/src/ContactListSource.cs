/*
 * Holds a pending contact-list lookup result and a lock object for coordinating access.
 */
using CompletionSource = System.Threading.Tasks.TaskCompletionSource<System.Collections.Generic.IEnumerable<Melralix.Models.Contact.IContactItem>>;

internal class ContactListSource
{
   public CompletionSource completionSource;
   public object @lock = new object();
}
