/*
 * Checks that Copy on ContactItem, Address and CallHistoryItem keeps every value while leaving the
 * original untouched when the copy changes, including nested Name and PhoneNumber objects. It also
 * checks that StringItem equality and hash codes follow the wrapped text.
 */
using System;
using Melralix.Models.CallHistory;
using Melralix.Models.Common;
using Melralix.Models.Contact;
using Xunit;

namespace Melralix.Tests
{
	public class ModelsTests
	{
		[Fact]
		public void ContactCopyIsDeep()
		{
			var original = new ContactItem(3, new Name("Anna", "Berg", "M", "Dr", "Jr"), new PhoneNumber(PhoneNumberType.Pstn, "555"), "photo", true, 4);

			// Copy returns a base type, so a cast is needed to reach the contact members.
			var copy = (ContactItem)original.Copy();
			// Changing the nested objects on the copy shows whether they were copied or shared;
			// the last assert checks that the original kept its values.
			copy.Name.First = "X";
			copy.PhoneNumber.Number = "X";

			Assert.Equal((3, "photo", true, 4), (copy.ID, copy.Photo, copy.IsFavorite, copy.Version));
			Assert.Equal(("Berg", "M", "Dr", "Jr"), (copy.Name.Last, copy.Name.Additional, copy.Name.Prefix, copy.Name.Suffix));
			Assert.Equal(PhoneNumberType.Pstn, copy.PhoneNumber.Type);
			Assert.Equal(("Anna", "555"), (original.Name.First, original.PhoneNumber.Number));
		}

		[Fact]
		public void AddressCopyIsSeparate()
		{
			var original = new Address("Main 1", "Town", "123");

			var copy = original.Copy();
			copy.Street = "X";

			// Mixes the original with the copy so that one assert covers both the untouched
			// original and the copied fields.
			Assert.Equal(("Main 1", "Town", "123"), (original.Street, copy.City, copy.ZipCode));
		}

		[Fact]
		public void CallHistoryCopyKeepsEveryValue()
		{
			var when = new DateTime(2024, 5, 6, 7, 8, 9);
			var original = new CallHistoryItem(1, when, "Anna", "sip:a@b", "peer", true, "video", "side", 42);

			var copy = original.Copy();
			copy.DisplayName = "X";

			Assert.Equal((1, when, "sip:a@b", "peer", true), (copy.ID, copy.CreatedTimeStamp, copy.RemoteAddress, copy.Peer, copy.Outgoing));
			Assert.Equal(("video", "side", 42), (copy.CallType, copy.Side, copy.Duration));
			Assert.Equal("Anna", original.DisplayName);
		}

		[Fact]
		public void StringItemEqualityFollowsValue()
		{
			var a = new StringItem("abc");

			Assert.True(a.Equals(new StringItem("abc")));
			Assert.Equal(a.GetHashCode(), new StringItem("abc").GetHashCode());
			// Comparison is case-sensitive.
			Assert.False(a.Equals(new StringItem("ABC")));
			// A plain string with the same text is not equal; Equals needs another StringItem.
			Assert.False(a.Equals("abc"));
			Assert.False(a.Equals(null));
		}
	}
}
