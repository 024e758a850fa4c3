/*
 * Tests services and view models against the EngineRig's engine, authentication, account, call and
 * stand objects, with navigation replaced by a DispatchProxy that only records calls. Most tests
 * build a ConfigurationManager, load or refresh configuration through it, and then check
 * configuration, balance, credentials, calls, directory search or shared text. The rest test
 * static helpers, the message box tasks, and an I420 conversion reached by reflection. The call
 * test removes the CallService handlers from static Call delegates so they do not outlive it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using Melralix.Calling;
using Melralix.Models.Configuration;
using Melralix.Models.Directory;
using Melralix.UI.Enumerations;
using Melralix.UI.Navigation;
using Melralix.UI.Services;
using Melralix.UI.Settings;
using Melralix.UI.ViewModels;
using Xunit;

namespace Melralix.Tests
{
	/// <summary>
	/// Stands in for the navigation service, which drives WPF views; it only records what it is asked.
	/// </summary>
	public class NavigationRecorder : DispatchProxy
	{
		/// <summary>
		/// Only method names are kept, not arguments.
		/// </summary>
		public readonly List<string> Calls = new List<string>();

		protected override object Invoke(MethodInfo method, object[] args)
		{
			Calls.Add(method.Name);
			// A method returning a value type gets its default, such as false for bool; void and
			// reference-type returns, Task included, get null.
			return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
		}
	}

	/// <summary>
	/// Tests in the same xUnit collection do not run in parallel with each other.
	/// </summary>
	[Collection("Engine")]
	public class UiJobTests : IDisposable
	{
		private readonly EngineRig rig = new EngineRig();
		/// <summary>
		/// DispatchProxy.Create makes a class that implements the interface and derives from
		/// NavigationRecorder, so every interface call reaches Invoke.
		/// </summary>
		private readonly IAppNavigationService nav = DispatchProxy.Create<IAppNavigationService, NavigationRecorder>();
		private readonly ConfigurationManager config;

		public UiJobTests()
		{
			config = new ConfigurationManager(nav, new ConfigurationService(rig.Engine), rig.Auth, new CallBalanceService(rig.Engine), new MessagesService(rig.Engine));
		}

		public void Dispose() => rig.Dispose();

		[Fact]
		public void RefreshUserDataLoadsConfigurationBalanceAndMessageBox()
		{
			// With the minute counter on, a refresh also fetches the balance, which should come
			// back as 30.
			rig.Account.Configuration.UseMinuteCounter = true;
			rig.Account.CallBalance = 30;
			bool refreshed = false;
			config.RequestRefresh += () => refreshed = true;

			// Result blocks until the refresh task finishes.
			Assert.True(config.RefreshUserData().Result);

			Assert.Equal((HttpStatusCode.OK, "relay.example", AccountType.Registered), (config.ConfigFetchResponse, config.Config.ProviderDomain, config.UserType));
			Assert.True(refreshed);
			Assert.Equal(30, config.CallBalance.CurrentCallBalance);
			Assert.True(rig.Account.MessageBoxEnabled);
		}

		[Fact]
		public void CallBalanceRefreshesWhenNoneWasFetchedBefore()
		{
			rig.Account.Configuration.UseMinuteCounter = true;
			rig.Account.CallBalance = 30;
			// Only the configuration is loaded here, so no balance has been fetched before
			// RefreshCallBalance runs.
			config.LoadConfig().Wait();
			new WindowContext().Run(config.RefreshCallBalance);

			Assert.Equal(30, config.CallBalance.CurrentCallBalance);
		}

		[Fact]
		public void WrongPasswordIsUnauthorizedAndLogsOut()
		{
			rig.Auth.SetCredentials("anna", "wrong");
			// Cleared first, so the assert below shows that the failed refresh set it.
			config.LoggedOut = false;

			Assert.False(config.RefreshUserData().Result);

			Assert.Equal(HttpStatusCode.Unauthorized, config.ConfigFetchResponse);
			Assert.True(config.LoggedOut);
			Assert.Null(config.Config);
		}

		[Fact]
		public void SipPasswordComesFromTheProviderRealmFirst()
		{
			// With only RUERealm and "other", the password comes from "other", so the RUERealm
			// credential is passed over. Once a credential whose realm equals ProviderDomain is
			// added, it wins, and the user name comes from PhoneNumber, not from the credential.
			config.Config = new Configuration { ProviderDomain = "relay.example", PhoneNumber = "5550000" };
			config.Config.Credentials.Add(new Credential("RUERealm", "u", "rue"));
			config.Config.Credentials.Add(new Credential("other", "u", "other"));
			Assert.Equal("other", config.SIPCredentials.Password);

			config.Config.Credentials.Add(new Credential("relay.example", "u", "provider"));
			Assert.Equal(("5550000", "provider"), (config.SIPCredentials.UserName, config.SIPCredentials.Password));
		}

		[Fact]
		public void StartCallDialsTheProviderSipUri()
		{
			config.LoadConfig().Wait();
			var callService = new CallService(nav, config, rig.Calls, null);
			Call created = null;
			callService.ActiveCallCreated += call => created = call;
			try
			{
				// The space is removed from the dial string and the domain comes from the loaded
				// configuration.
				Assert.Equal("sip:5551234@relay.example", callService.GetSipUri("555 1234"));
				Assert.True(callService.StartCall("555 1234", "Bo", DialSource.CallButton));
				// ActiveCallCreated can fire after StartCall returns, so the test waits up to five
				// seconds for it.
				Assert.True(System.Threading.SpinWait.SpinUntil(() => created != null, 5000));
			}
			finally
			{
				// CallService subscribes to these static Call delegates. Handlers whose target is
				// this service are removed, and the rest are joined again with a null seed, so the
				// field ends up null if no handler is left.
				foreach (string name in new[] { "CallConnecting", "CallIncoming", "CallDisconnected" })
				{
					FieldInfo field = typeof(Call).GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
					field.SetValue(null, ((Delegate)field.GetValue(null)).GetInvocationList().Where(d => d.Target != callService).Aggregate((Delegate)null, Delegate.Combine));
				}
			}

			Assert.Same(callService.ActiveCall, created);
			Assert.Equal((CallState.Connected, "555 1234"), (created.State, created.DialString));
			Assert.True(created.HangUp().Result);
		}

		[Fact]
		public void DirectoryLoadsOnRefreshAndFilters()
		{
			rig.Stand.Data.BusinessTypes.Add(new BusinessType(1, "Relay"));
			rig.Stand.Data.Directory.Add(new DirectoryItem { ID = 7, Name = "Deaf Clinic", PhoneNumber = "111", Type = new BusinessType(1, "Relay") });
			rig.Stand.Data.Directory.Add(new DirectoryItem { ID = 8, Name = "Town Hall", PhoneNumber = "222", Type = new BusinessType(1, "Relay") });
			var directory = new DirectoryVM(nav, null, new DirectoryService(rig.Engine), config);

			// The view model was built before the refresh, so the directory has to arrive through
			// the refresh.
			config.RefreshUserData().Wait();

			Assert.Equal("Relay", directory.CurrentDirectory.DirectoryName);
			// The SIP URI is matched to the entry with the same phone number.
			Assert.Equal("Town Hall", directory.CheckIfDirectoryItem("sip:222@relay.example").Name);
			// Lower-case "clinic" finds "Deaf Clinic", so the search ignores case.
			directory.SearchText = "clinic";
			Assert.Equal(new[] { "Deaf Clinic" }, directory.CurrentDirectory.FilteredItems.OfType<DirectoryItemVM>().Select(i => i.Name));
		}

		[Fact]
		public void MessageBoxConfirmAnswersTheWaitingTask()
		{
			var messageBox = new MessageBoxVM(nav);
			// The task finishes when the confirm or cancel command runs; its result is true for
			// confirm and false for cancel.
			var confirm = messageBox.CreateConfirmTask();
			messageBox.MessageBoxConfirm.Execute(null);
			Assert.True(confirm.Result);

			var cancel = messageBox.CreateConfirmTask();
			messageBox.MessageBoxCancel.Execute(null);
			Assert.False(cancel.Result);
		}

		[Fact]
		public void SharedTextChangesAreSentOnceAndClearSendsABackspacePerCharacter()
		{
			Call call = rig.Calls.DialCall("sip:123@relay.example", "123", "Ivy", DialSource.UIButton);
			var sharedText = new SharedTextService { ActiveCall = call, LocalSharedText = "hi" };

			// The change is sent to the remote side, and the property then reads empty, so the
			// same change is not sent twice.
			sharedText.SharedTextChanges = "i";
			Assert.Equal(("i", ""), (rig.Stand.RemoteReceived(call.InstanceId).Text, sharedText.SharedTextChanges));

			// Clearing the two-character "hi" sends two backspaces, which join the earlier "i" on
			// the remote side.
			sharedText.ClearLocalSharedText();
			Assert.Equal(("i\b\b", ""), (rig.Stand.RemoteReceived(call.InstanceId).Text, sharedText.LocalSharedText));
		}

		/// <summary>
		/// The cases fix the boundaries: 6 is still counted in days, 7 is one week, 34 is four
		/// weeks, and 35 is Older.
		/// </summary>
		[Theory]
		[InlineData(0, "Today")]
		[InlineData(1, "Yesterday")]
		[InlineData(6, "6 days ago")]
		[InlineData(7, "1 week ago")]
		[InlineData(34, "4 weeks ago")]
		[InlineData(35, "Older")]
		public void DateDividersFollowTheAgeInDays(int days, string text)
		{
			Assert.Equal(text, TextUtilities.GetDateDividerBarText(days));
		}

		[Fact]
		public void ImageConvertsToI420WithUBeforeVAndOneChromaSampleForEachTwoByTwoBlock()
		{
			// A 4x4 picture, blue in its top half and red in its bottom half, as BGRA.
			IntPtr pixels = Marshal.AllocHGlobal(64);
			// 16 pixels of 4 bytes fill the 64 bytes; the first 8 pixels are the top two rows.
			for (int i = 0; i < 16; i++)
				Marshal.WriteInt32(pixels, i * 4, i < 8 ? unchecked((int)0xFF0000FF) : unchecked((int)0xFFFF0000));
			MethodInfo convert = typeof(Melralix.Video.FrameData).GetMethod("ConvertToI420", BindingFlags.NonPublic | BindingFlags.Static);
			// The method returns an unmanaged buffer, which the test frees with FreeHGlobal.
			IntPtr frame = (IntPtr)convert.Invoke(null, new object[] { pixels, 4, 4 });
			var chroma = new byte[8];
			// In I420 the Y plane comes first with one byte per pixel, 16 here. Next come the U
			// plane and then the V plane, each holding one sample per 2x2 block, so 4 bytes each.
			Marshal.Copy(frame + 16, chroma, 0, 8);
			Marshal.FreeHGlobal(pixels);
			Marshal.FreeHGlobal(frame);

			// The first four bytes are U and the last four are V; in each plane the top row comes
			// from the blue half and the bottom row from the red half.
			Assert.Equal(new byte[] { 240, 240, 140, 140, 110, 110, 196, 196 }, chroma);
		}

		[Fact]
		public void SipUriIsStrippedToTheNumber()
		{
			Assert.Equal("5551234", ItemDataService.StripSipUri("sip:5551234@relay.example"));
			// A plain number with no scheme or domain is returned unchanged.
			Assert.Equal("5551234", ItemDataService.StripSipUri("5551234"));
		}

		[Fact]
		public void ContactFieldsAreReencoded()
		{
			Assert.Equal("555 123", ContactItemVM.RemoveNonStandardCharacters("555 123"));
			// Non-Latin letters must pass through unchanged.
			Assert.Equal("שלום", ContactItemVM.RemoveNonStandardCharacters("שלום"));
		}
	}
}
