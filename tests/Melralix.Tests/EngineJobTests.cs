/*
 * Exercises the engine and its services against StandInEngine, which keeps its data in a JSON
 * store under a fresh temp directory, through EngineRig, which signs one account in and registers
 * its phone. The three event queues and contexts decide when engine callbacks run:
 * InlineEventQueue runs them as they are posted, HeldEventQueue keeps them until the test releases
 * them in reverse order, and WindowContext holds context posts until a handler has returned. Call
 * exposes static events that every rig shares, so every class that builds a rig joins the "Engine"
 * collection and each test detaches what it attached. Each test disposes its rig, which shuts the
 * engine down and deletes the store directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Melralix.Calling;
using Melralix.Devices;
using Melralix.Models.Blacklist;
using Melralix.Models.CallHistory;
using Melralix.Models.Common;
using Melralix.Models.Configuration;
using Melralix.Models.Contact;
using Melralix.Models.Directory;
using Melralix.Models.Message;
using Melralix.Stubs;
using Melralix.UI.Enumerations;
using Melralix.UI.Navigation;
using Melralix.UI.Services;
using Melralix.UI.Settings;
using Xunit;

namespace Melralix.Tests
{
	/// <summary>
	/// Runs each posted delegate at once, in place of the WPF dispatcher queue.
	/// </summary>
	public class InlineEventQueue : IEventQueue
	{
		public void Start() { }
		public void Shutdown() { }
		/// <summary>
		/// The callback runs on the posting thread before PostEvent returns, so its effects are
		/// visible as soon as the engine call that posted it comes back. DynamicInvoke wraps any
		/// exception the delegate throws in a TargetInvocationException.
		/// </summary>
		public void PostEvent(Delegate func, params object[] args) => func.DynamicInvoke(args);
	}

	/// <summary>
	/// Holds posted delegates until the test runs them, newest first.
	/// </summary>
	public class HeldEventQueue : IEventQueue
	{
		/// <summary>
		/// Each entry closes over the delegate and its argument array as they were at post time.
		/// </summary>
		private readonly List<Action> held = new List<Action>();
		public void Start() { }
		public void Shutdown() { }
		public void PostEvent(Delegate func, params object[] args) => held.Add(() => func.DynamicInvoke(args));

		public void RunNewestFirst()
		{
			// Walks from the last entry down, so later posts run before earlier ones. An entry
			// posted while the loop runs is appended past the current index, so it is not run, and
			// the Clear below drops it.
			for (int i = held.Count - 1; i >= 0; i--)
				held[i]();
			held.Clear();
		}
	}

	/// <summary>
	/// The program's window as a context: what is posted to it runs once the handler in hand has
	/// returned, when the test lets it.
	/// </summary>
	public class WindowContext : SynchronizationContext
	{
		private readonly List<Action> posted = new List<Action>();
		/// <summary>
		/// Post only queues the callback. Nothing runs until Run has returned from its handler.
		/// </summary>
		public override void Post(SendOrPostCallback d, object state) => posted.Add(() => d(state));

		/// <summary>
		/// Runs the handler with this context current, then what it posted.
		/// </summary>
		public void Run(Action handler)
		{
			// The previous context is saved and restored in finally, so the test thread's own
			// context comes back even if the handler throws.
			SynchronizationContext before = Current;
			SetSynchronizationContext(this);
			try
			{
				handler();
			}
			finally
			{
				SetSynchronizationContext(before);
			}
			// Posted callbacks run after the previous context is back in place. If the handler
			// threw, this line is never reached and its posts stay queued.
			posted.ForEach(p => p());
			posted.Clear();
		}
	}

	/// <summary>
	/// Tests in one collection never run at the same time. This keeps rigs from seeing each other's
	/// calls through Call's static events.
	/// </summary>
	[CollectionDefinition("Engine", DisableParallelization = true)]
	public class EngineCollection
	{
	}

	/// <summary>
	/// The engine, its services and the stand-in as the locator joins them, on a fresh store with one
	/// account signed in.
	/// </summary>
	public class EngineRig : IDisposable
	{
		/// <summary>
		/// The GUID in "N" form gives each rig its own directory. Dispose deletes that directory
		/// recursively, store included.
		/// </summary>
		public readonly string StorePath = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"), "store.json");
		public readonly StandInEngine Stand;
		public readonly Engine Engine;
		public readonly AuthService Auth;
		public readonly CallManager Calls;
		public readonly StandInEngine.Account Account = new StandInEngine.Account { UserName = "anna", Password = "secret" };

		public EngineRig()
		{
			var queue = new InlineEventQueue();
			Stand = new StandInEngine(StorePath, queue) { RingTime = TimeSpan.Zero };
			Account.Configuration.ProviderDomain = "relay.example";
			Account.Configuration.MWI = "signmail@relay.example";
			// The account goes into the data before the Engine is built, so the sign-in below
			// finds it.
			Stand.Data.Accounts.Add(Account);
			Engine = new Engine(queue, Stand);
			Auth = new AuthService(Engine);
			Calls = new CallManager(Engine);
			// These must match the account's user name and password. SetSipCredentials registers
			// the phone; OnlyARegisteredPhoneIsRung shows that Ring fails without it.
			Auth.SetCredentials("anna", "secret");
			Auth.SetSipCredentials("5550000", "secret", "relay.example");
		}

		/// <summary>
		/// Waits for the remote end of a dialed call to answer.
		/// </summary>
		public static Call Answered(Call call)
		{
			// Polls for up to 5000 ms. On timeout SpinUntil returns false, so the test fails
			// instead of hanging.
			Assert.True(System.Threading.SpinWait.SpinUntil(() => call.State == CallState.Connected, 5000));
			return call;
		}

		public void Dispose()
		{
			// The engine is shut down before its store directory is deleted.
			Engine.Shutdown();
			Directory.Delete(Path.GetDirectoryName(StorePath), true);
		}
	}

	[Collection("Engine")]
	public class EngineJobTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for every test, so each test gets its own rig and an empty
		/// store.
		/// </summary>
		private readonly EngineRig rig = new EngineRig();

		public void Dispose() => rig.Dispose();

		[Fact]
		public void ContactsAreAddedFetchedEditedAndDeleted()
		{
			var contacts = new ContactsService(rig.Engine);

			// The item is sent with ID 0, and the store gives it ID 1 as the first contact added.
			IContactItem added = contacts.AddItem(new ContactItem(0, new Name { First = "Bo" }, new PhoneNumber(PhoneNumberType.Sip, "5551234"), "", false)).Result;
			Assert.Equal(1, added.ID);
			Assert.Equal("5551234", contacts.FetchList().Result.Single().PhoneNumber.Number);

			added.Name.First = "Bob";
			Assert.Equal(HttpStatusCode.OK, contacts.EditItem(added).Result);
			// After one edit the version reads 2, one above the version the added item was stored
			// with.
			Assert.Equal(("Bob", 2), (contacts.FetchItem(1).Result.Name.First, contacts.FetchItem(1).Result.Version));

			Assert.Equal(HttpStatusCode.OK, contacts.DeleteItem(1).Result);
			Assert.Empty(contacts.FetchList().Result);
			// A second delete and an edit of the deleted item both report NotFound rather than OK.
			Assert.Equal(HttpStatusCode.NotFound, contacts.DeleteItem(1).Result);
			Assert.Equal(HttpStatusCode.NotFound, contacts.EditItem(added).Result);
		}

		[Fact]
		public void EachAnswerCompletesTheRequestWithItsId()
		{
			var queue = new HeldEventQueue();
			// A second Engine is built over the same StandInEngine but with the held queue. The
			// flush at the next line runs whatever that engine posted while it was being built.
			var contacts = new ContactsService(new Engine(queue, rig.Stand));
			queue.RunNewestFirst();
			rig.Account.Contacts.Add(new ContactItem(1, new Name { First = "Ann" }, new PhoneNumber(), "", false));
			rig.Account.Contacts.Add(new ContactItem(2, new Name { First = "Bea" }, new PhoneNumber(), "", false));

			var first = contacts.FetchItem(1);
			var second = contacts.FetchItem(2);
			Assert.False(first.IsCompleted);
			// The answers are released newest first, so the second request completes before the
			// first. Each task still gets its own contact, which shows answers are matched to
			// requests by ID and not by arrival order.
			queue.RunNewestFirst();

			Assert.Equal(("Ann", "Bea"), (first.Result.Name.First, second.Result.Name.First));
		}

		[Fact]
		public void DirectoryListsTypesCategoriesAndSearches()
		{
			rig.Stand.Data.BusinessTypes.Add(new BusinessType(1, "Relay"));
			rig.Stand.Data.BusinessCategories.Add(new BusinessCategory(2, "Health"));
			rig.Stand.Data.Directory.Add(new DirectoryItem { ID = 7, Name = "Deaf Clinic", City = "Leeds" });
			rig.Stand.Data.Directory.Add(new DirectoryItem { ID = 8, Name = "Town Hall", City = "York" });
			var directory = new DirectoryService(rig.Engine);

			Assert.Equal("Relay", directory.FetchTypes().Result.Single().Name);
			Assert.Equal("Health", directory.FetchCategories().Result.Single().Name);
			Assert.Equal(2, directory.FetchList().Result.Count());
			// Matching ignores case: "clinic" finds "Deaf Clinic" and "york" finds "York". Giving
			// both filters requires both to match, so "clinic" with "York" finds nothing.
			Assert.Equal(7, directory.Search("clinic", "").Result.Single().ID);
			Assert.Equal(8, directory.Search("", "york").Result.Single().ID);
			Assert.Empty(directory.Search("clinic", "York").Result);
		}

		[Fact]
		public void FinishedCallsAreListedAndDeleted()
		{
			var history = new CallHistoryService(rig.Engine);
			// Each call is hung up as soon as it is dialed, and HangUp must report true for every
			// call.
			foreach (string number in new[] { "111", "222", "333" })
				Assert.True(rig.Calls.DialCall("sip:" + number + "@relay.example", number, "Caller " + number, DialSource.UIButton).HangUp().Result);

			List<ICallHistoryItem> items = history.FetchItems().Result.ToList();
			Assert.Equal(new[] { "111", "222", "333" }, items.Select(i => i.RemoteAddress));
			Assert.All(items, i => Assert.True(i.Outgoing));

			Assert.Equal(HttpStatusCode.OK, history.DeleteItems(new[] { items[0].ID }).Result);
			Assert.Equal(HttpStatusCode.OK, history.DeleteItems(new[] { items[1].ID, items[2].ID }).Result);
			Assert.Empty(history.FetchItems().Result);
			// IDs that were already deleted report NotFound.
			Assert.Equal(HttpStatusCode.NotFound, history.DeleteItems(new[] { items[0].ID }).Result);
		}

		[Fact]
		public void SignMailIsFetchedMarkedReadAndDeleted()
		{
			rig.Account.Messages.Add(new MessageItem(1, "Bo", "sip:bo@relay.example", "Bo", DateTime.Today, true, true, ""));
			rig.Account.Messages.Add(new MessageItem(2, "Cy", "sip:cy@relay.example", "Cy", DateTime.Today, true, true, ""));
			var messages = new MessagesService(rig.Engine);

			messages.MarkRead(2);
			// Messages come back in the order they were added. Only message 2 was marked read, so
			// message 1 is still unread.
			Assert.Equal(new[] { true, false }, messages.FetchItems().Result.Select(m => m.Unread));
			messages.DeleteMessage(new[] { 1 });
			Assert.Equal(2, messages.FetchItems().Result.Single().ID);
			messages.MessageBoxStatusSet(true, "Leave a message");
			Assert.True(rig.Account.MessageBoxEnabled);
			Assert.Equal("Leave a message", rig.Account.WelcomeMessage);
		}

		[Fact]
		public void SignInChecksTheCredentials()
		{
			var configuration = new ConfigurationService(rig.Engine);
			IConfiguration config = configuration.FetchConfig().Result;
			Assert.Equal((HttpStatusCode.OK, "relay.example"), (config.ResponseCode, config.ProviderDomain));

			// A wrong password gives Unauthorized. Clearing the credentials afterwards gives an OK
			// configuration flagged as anonymous.
			rig.Auth.SetCredentials("anna", "wrong");
			Assert.Equal(HttpStatusCode.Unauthorized, configuration.FetchConfig().Result.ResponseCode);

			rig.Auth.ClearCredentials();
			config = configuration.FetchConfig().Result;
			Assert.Equal((HttpStatusCode.OK, true), (config.ResponseCode, config.AnonymousUser));
		}

		[Fact]
		public void CallBalanceIsFetched()
		{
			rig.Account.CallBalance = 42;
			Assert.Equal(42, new CallBalanceService(rig.Engine).FetchBalance().Result.CurrentCallBalance);
		}

		[Fact]
		public void MissedCallsAreCountedAndReset()
		{
			var missed = new MissedCallService(rig.Engine);
			Call incoming = null;
			Action<Call> ringing = call => incoming = call;
			Call.CallIncoming += ringing;
			// CallIncoming is static, so the handler is removed in finally even if an assert
			// fails. Otherwise it would keep capturing calls in later tests.
			try
			{
				Assert.True(rig.Stand.Ring("444", "Di"));
				Assert.True(incoming.Reject().Result);
			}
			finally
			{
				Call.CallIncoming -= ringing;
			}
			// The rejected incoming call counts as one missed call.
			Assert.Equal(1, missed.FetchCount().Result);
			missed.ResetCount();
			Assert.Equal(0, missed.FetchCount().Result);
		}

		[Fact]
		public void BlacklistedCallersCannotRing()
		{
			var blacklist = new BlacklistService(rig.Engine);
			blacklist.AddItems(new Blacklist { "555", "666" });
			Assert.Equal(new[] { "555", "666" }, blacklist.FetchList().Result);
			// Ring returns false when the caller is blacklisted.
			Assert.False(rig.Stand.Ring("555", "Ed"));

			blacklist.RemoveItems(new Blacklist { "555" });
			Assert.Equal(new[] { "666" }, blacklist.FetchList().Result);
		}

		[Fact]
		public void OnlyARegisteredPhoneIsRung()
		{
			rig.Auth.ClearRegistration();
			Assert.False(rig.Stand.Ring("777", "Fay"));
			rig.Auth.SetSipCredentials("5550000", "secret", "relay.example");
			Assert.True(rig.Stand.Ring("777", "Fay"));
		}

		[Fact]
		public void AutoRejectEndsIncomingCallsAsMissed()
		{
			rig.Auth.AutoRejectSet(true);
			// With auto-reject on, the ring is refused, and the next line checks that it still
			// counts as a missed call.
			Assert.False(rig.Stand.Ring("777", "Fay"));
			Assert.Equal(1, new MissedCallService(rig.Engine).FetchCount().Result);
		}
	}

	[Collection("Engine")]
	public class CallJobTests : IDisposable
	{
		private readonly EngineRig rig = new EngineRig();
		private readonly List<Call> incoming = new List<Call>();

		/// <summary>
		/// Subscribing and unsubscribing both use the method group incoming.Add. The two delegates
		/// share a target and a method, so they compare equal and -= removes the one that was
		/// added.
		/// </summary>
		public CallJobTests() => Call.CallIncoming += incoming.Add;

		public void Dispose()
		{
			Call.CallIncoming -= incoming.Add;
			rig.Dispose();
		}

		[Fact]
		public void DialedCallConnectsAndHangsUp()
		{
			Call call = EngineRig.Answered(rig.Calls.DialCall("sip:888@relay.example", "888", "Gus", DialSource.UIButton));
			Assert.Equal((CallState.Connected, CallDirection.Outgoing, "Gus"), (call.State, call.Direction, call.RemoteName));
			int disconnects = 0;
			call.Disconnected += () => disconnects++;

			Assert.True(call.HangUp().Result);
			Assert.Equal((CallState.Disconnected, 1), (call.State, disconnects));
			// The second hang-up reports false, and the count checked above shows Disconnected
			// fired only once.
			Assert.False(call.HangUp().Result);
		}

		[Fact]
		public void IncomingCallIsAnswered()
		{
			rig.Stand.Ring("999", "Hal");
			Call call = incoming.Single();
			// A new incoming call has rung once and is still Connecting until Answer is called.
			Assert.Equal(("999", 1, CallState.Connecting), (call.DialString, call.RingCount, call.State));

			call.Answer();
			Assert.Equal(CallState.Connected, call.State);
		}

		[Fact]
		public void IncomingCallIsRejected()
		{
			rig.Stand.Ring("999", "Hal");
			Assert.True(incoming.Single().Reject().Result);
			Assert.Equal(CallState.Disconnected, incoming.Single().State);
		}

		[Fact]
		public void OnlyDtmfDigitsAreSent()
		{
			Call call = rig.Calls.DialCall("sip:123@relay.example", "123", "Ivy", DialSource.UIButton);
			// Only digits, '#' and '*' survive: "1a2 #*x9" reaches the remote end as "12#*9".
			call.SendDtmfOnly("1a2 #*x9");
			Assert.Equal("12#*9", rig.Stand.RemoteReceived(call.InstanceId).Dtmf);
		}

		[Fact]
		public void SharedTextGoesBothWays()
		{
			Call call = rig.Calls.DialCall("sip:123@relay.example", "123", "Ivy", DialSource.UIButton);
			string received = null;
			call.SharedTextReceived += text => received = text;

			call.SendSharedText("hel", SharedTextSource.Keyboard);
			call.SendSharedText("lo", SharedTextSource.Keyboard);
			rig.Stand.RemoteTextSend(call.InstanceId, "hi back");

			// Successive sends are joined at the remote end, so "hel" and "lo" arrive as "hello".
			Assert.Equal(("hello", "hi back"), (rig.Stand.RemoteReceived(call.InstanceId).Text, received));
		}

		[Fact]
		public void SignMailPlaysWithoutAHistoryEntry()
		{
			// The SignMail address is the account's MWI. Playing it and hanging up leaves the call
			// history empty.
			EngineRig.Answered(rig.Calls.VideoMessageCall("sip:signmail@relay.example", "555", 3)).HangUp().Wait();
			Assert.Empty(new CallHistoryService(rig.Engine).FetchItems().Result);
		}
	}

	/// <summary>
	/// The call service and configuration manager as the locator joins them, on an engine rig; at
	/// the end the service lets go of the calls' events, which outlive it.
	/// </summary>
	public class CallServiceRig : IDisposable
	{
		public readonly EngineRig Rig;
		public readonly ConfigurationManager Config;
		public readonly CallService Calls;

		public CallServiceRig()
		{
			Rig = new EngineRig();
			// DispatchProxy.Create generates an implementation of the interface that routes every
			// call to NavigationRecorder's Invoke override.
			IAppNavigationService nav = DispatchProxy.Create<IAppNavigationService, NavigationRecorder>();
			Config = new ConfigurationManager(nav, new ConfigurationService(Rig.Engine), Rig.Auth, new CallBalanceService(Rig.Engine), new MessagesService(Rig.Engine));
			Calls = new CallService(nav, Config, Rig.Calls, null);
			Calls.ActiveCallCreated += call => { };
		}

		public void Dispose()
		{
			// Delegate.CreateDelegate binds the named instance method on this CallService. It
			// equals the delegate the service attached only when the service attached that same
			// method on itself. CreateDelegate throws ArgumentException if the name does not
			// resolve.
			Call.CallConnecting -= (Action<Call>)Delegate.CreateDelegate(typeof(Action<Call>), Calls, "OnCallConnecting");
			Call.CallIncoming -= (Action<Call>)Delegate.CreateDelegate(typeof(Action<Call>), Calls, "OnIncomingCall");
			Call.CallDisconnected -= (Action<Call>)Delegate.CreateDelegate(typeof(Action<Call>), Calls, "OnCallDisconnected");
			Rig.Dispose();
		}
	}

	[Collection("Engine")]
	public class CallServiceJobTests
	{
		[Fact]
		public void SignedOutUserCallsADirectoryBusinessFromTheHomeScreen()
		{
			// using var disposes the rig when the method ends, whether it passes or fails.
			using var service = new CallServiceRig();
			service.Rig.Auth.ClearCredentials();
			// With the credentials cleared, the configuration loads as the anonymous user's.
			Assert.True(service.Config.LoadConfig().Result);

			Assert.True(service.Config.IsVisibleTab(VisibleTabs.Dialer));
			Assert.True(service.Calls.StartCall("5550200", "Town Hall", DialSource.SafetyNetDirectory));
			Assert.Equal("5550200", EngineRig.Answered(service.Calls.ActiveCall).DialString);
		}

		[Fact]
		public void CallDialogSeesTheDialedCallRing()
		{
			using var service = new CallServiceRig();
			service.Config.LoadConfig().Wait();
			var states = new List<CallState>();
			service.Calls.ActiveCallUpdated += call => call.CallStatusChanged += states.Add;
			// StartCall runs with WindowContext current, as it would on the window's thread.
			// Whatever it posts to the context runs only after it returns, and the list below must
			// still show the Connecting state.
			new WindowContext().Run(() => Assert.True(service.Calls.StartCall("5551234", "Bo", DialSource.CallButton)));

			EngineRig.Answered(service.Calls.ActiveCall);
			Assert.Equal(new[] { CallState.Connecting, CallState.Connected }, states);
		}
	}

	public class EngineRuleTests
	{
		/// <summary>
		/// Overrides only the abstract members, as empty bodies or null, so the base class's
		/// SupportsAttributes can run without a device.
		/// </summary>
		private class ListedCamera : Camera
		{
			public override void Start() { }
			public override void Stop() { }
			public override void TakePicture() { }
			public override void ShowPropertiesWindow(IntPtr handle) { }
			public override CameraController GetCameraController() => null;
		}

		[Fact]
		public void CameraSupportsAModeOnlyInAListedFormat()
		{
			// The 640x480 at 30 mode is listed only in MJPG. It is supported when MJPG is among
			// the accepted formats and not when only I420 is.
			var camera = new ListedCamera { Attributes = { new CameraAttributes(640, 480, 30, VideoFormat.VideoFormat_MJPG) } };
			Assert.True(camera.SupportsAttributes(640, 480, 30, new[] { VideoFormat.VideoFormat_I420, VideoFormat.VideoFormat_MJPG }));
			Assert.False(camera.SupportsAttributes(640, 480, 30, new[] { VideoFormat.VideoFormat_I420 }));
		}

		[Fact]
		public void CaptureBandFlowsUpOnlyAboveItsRateAndWithinTheMacroblocks()
		{
			var band = new CaptureSizeBand(640, 480);
			// 640x480 in 16x16 macroblocks is 40 by 30, which is 1200 macroblocks.
			Assert.Equal((1200u, 512000), (band.Macroblocks, band.BitRate));
			Assert.True(band.CanFlowUpTo(1200, 640001));
			// The rate has to be strictly above the threshold: 640001 passes and 640000 fails.
			// With 1199 macroblocks the band fails even at 1000000.
			Assert.False(band.CanFlowUpTo(1200, 640000));
			Assert.False(band.CanFlowUpTo(1199, 1000000));
		}
	}
}
