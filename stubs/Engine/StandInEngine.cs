/*
 * Stand-in for the videophone engine and the provider's servers behind it, neither of which can
 * be had here. As an engine it only moves calls through their states (dialing, connected,
 * disconnected), signaling them through the engine's event queue after the request that caused
 * them has returned, and rings the incoming calls written into its store; there is no media and
 * no network. As the servers it keeps accounts, contacts, call history, SignMail messages, the
 * business directory, blacklists and balances in one JSON store in the user's data folder,
 * created on first use with only the signed-out profile, and computes every answer from that
 * store and the request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Melralix.Calling;
using Melralix.Models.Blacklist;
using Melralix.Models.CallBalance;
using Melralix.Models.CallHistory;
using Melralix.Models.Common;
using Melralix.Models.Configuration;
using Melralix.Models.Contact;
using Melralix.Models.Directory;
using Melralix.Models.Message;

namespace Melralix.Stubs
{
	public unsafe class StandInEngine : IEngineBackend
	{
		public class Account
		{
			public string UserName { get; set; } = "";
			public string Password { get; set; } = "";
			public Configuration Configuration { get; set; } = new Configuration();
			public List<ContactItem> Contacts { get; set; } = new List<ContactItem>();
			public List<CallHistoryItem> CallHistory { get; set; } = new List<CallHistoryItem>();
			public List<MessageItem> Messages { get; set; } = new List<MessageItem>();
			public List<string> Blacklist { get; set; } = new List<string>();
			public double CallBalance { get; set; }
			public DateTime CallBalanceUpdated { get; set; }
			public int MissedCallCount { get; set; }
			public bool MessageBoxEnabled { get; set; }
			public string WelcomeMessage { get; set; } = "";
		}

		public class Caller
		{
			public string DialString { get; set; } = "";
			public string RemoteName { get; set; } = "";
		}

		public class Store
		{
			public List<Account> Accounts { get; set; } = new List<Account>();
			public List<DirectoryItem> Directory { get; set; } = new List<DirectoryItem>();
			public List<BusinessType> BusinessTypes { get; set; } = new List<BusinessType>();
			public List<BusinessCategory> BusinessCategories { get; set; } = new List<BusinessCategory>();
			/// <summary>
			/// Calls to ring: written into the file while the engine runs, each is rung and removed.
			/// </summary>
			public List<Caller> IncomingCalls { get; set; } = new List<Caller>();
		}

		private class CallRecord
		{
			public EngineCallInfo Info;
			public DateTime Started = DateTime.Now;
			public DateTime? Connected;
			public bool KeepsHistory = true;
			public bool Ended;
			public string DtmfReceived = "";
			public string TextReceived = "";
		}

		private class As<TInterface, TConcrete> : JsonConverter<TInterface> where TConcrete : TInterface
		{
			public override TInterface Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
			{
				return JsonSerializer.Deserialize<TConcrete>(ref reader, options);
			}

			public override void Write(Utf8JsonWriter writer, TInterface value, JsonSerializerOptions options)
			{
				JsonSerializer.Serialize(writer, (TConcrete)value, options);
			}
		}

		private static readonly JsonSerializerOptions s_json = new JsonSerializerOptions
		{
			WriteIndented = true,
			Converters = { new As<IBusinessType, BusinessType>(), new As<IBusinessCategory, BusinessCategory>(), new As<IBusinessLocation, BusinessLocation>(), new As<ICredential, Credential>() }
		};

		private static int s_lastCallId;
		private readonly object m_lock = new object();
		private readonly string m_storePath;
		private readonly IEventQueue m_queue;
		private readonly Timer m_incomingCalls;
		private readonly Dictionary<IntPtr, (EngineSignal Signal, Delegate Callback)> m_connections = new Dictionary<IntPtr, (EngineSignal, Delegate)>();
		private readonly Dictionary<IntPtr, CallRecord> m_calls = new Dictionary<IntPtr, CallRecord>();
		private string m_userName;
		private string m_password;
		private bool m_autoReject;
		private string m_sipUserName;

		public StandInEngine(IEventQueue queue)
			: this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SLi", "StandInEngine.json"), queue)
		{
		}

		/// <summary>
		/// Opens the store, or creates it, and gives it the signed-out profile (the empty-named
		/// account) if it has none: the provider's domain, the phone's own address and the tabs a
		/// signed-out user gets.
		/// </summary>
		public StandInEngine(string storePath, IEventQueue queue)
		{
			m_storePath = storePath;
			m_queue = queue;
			Data = File.Exists(storePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(storePath), s_json) : new Store();
			if (Data.Accounts.All(a => a.UserName != ""))
			{
				Configuration signedOut = new Configuration { AnonymousUser = true, UserProfile = 10, ProviderDomain = "relay-portal.example", MWI = "sip:anonymous@relay-portal.example" };
				signedOut.VisibleTabs.AddRange(new[] { "dialer", "history" });
				Data.Accounts.Add(new Account { Configuration = signedOut });
				Save();
			}
			m_incomingCalls = new Timer(_ => RingIncomingCalls(), null, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
		}

		public Store Data { get; }

		/// <summary>
		/// How long the remote end of a dialed call rings before it answers.
		/// </summary>
		public TimeSpan RingTime { get; set; } = TimeSpan.FromSeconds(2);

		public void Save()
		{
			lock (m_lock)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(m_storePath));
				File.WriteAllText(m_storePath, JsonSerializer.Serialize(Data, s_json));
			}
		}

		/// <summary>
		/// The account the engine is signed in with: the one whose name and password match the
		/// credentials set, or the anonymous account (empty name) while none are set.
		/// </summary>
		private Account Current
		{
			get
			{
				if (string.IsNullOrEmpty(m_userName))
					return Data.Accounts.First(a => a.UserName == "");
				return Data.Accounts.FirstOrDefault(a => a.UserName == m_userName && a.Password == m_password);
			}
		}

		public CstiSignalConnection* SignalConnect(EngineSignal signal, Delegate callback)
		{
			IntPtr connection = Marshal.AllocHGlobal(1);
			lock (m_lock)
			{
				m_connections.Add(connection, (signal, callback));
			}
			return (CstiSignalConnection*)connection;
		}

		public void SignalDisconnect(CstiSignalConnection* connection)
		{
			lock (m_lock)
			{
				if (!m_connections.Remove((IntPtr)connection))
					return;
			}
			Marshal.FreeHGlobal((IntPtr)connection);
		}

		private void Raise(EngineSignal signal, void* data)
		{
			Delegate[] callbacks;
			lock (m_lock)
			{
				callbacks = m_connections.Values.Where(c => c.Signal == signal).Select(c => c.Callback).ToArray();
			}
			foreach (Delegate callback in callbacks)
			{
				callback.DynamicInvoke(System.Reflection.Pointer.Box(data, callback.Method.GetParameters()[0].ParameterType));
			}
		}

		private void Answer(EngineSignal signal, string requestId, object result)
		{
			std.VaValue data = new std.VaValue { RequestId = GCHandle.Alloc(requestId), Result = GCHandle.Alloc(result) };
			try
			{
				Raise(signal, &data);
			}
			finally
			{
				data.RequestId.Free();
				data.Result.Free();
			}
		}

		private void Change(string requestId, EngineSignal signal, Func<Account, bool> change)
		{
			HttpStatusCode status;
			lock (m_lock)
			{
				Account account = Current;
				status = account == null ? HttpStatusCode.Unauthorized : change(account) ? HttpStatusCode.OK : HttpStatusCode.NotFound;
			}
			if (status == HttpStatusCode.OK)
				Save();
			if (requestId != null)
				Answer(signal, requestId, status);
		}

		private List<T> Read<T>(Func<Account, IEnumerable<T>> read)
		{
			lock (m_lock)
			{
				Account account = Current;
				return account == null ? new List<T>() : read(account).ToList();
			}
		}

		public void ConfigurationGet(string requestId)
		{
			Configuration configuration;
			lock (m_lock)
			{
				Account account = Current;
				configuration = account == null ? new Configuration() : JsonSerializer.Deserialize<Configuration>(JsonSerializer.Serialize(account.Configuration, s_json), s_json);
				configuration.ResponseCode = account == null ? HttpStatusCode.Unauthorized : HttpStatusCode.OK;
			}
			Answer(EngineSignal.ConfigurationReceived, requestId, configuration);
		}

		public void ContactListGet(string requestId)
		{
			Answer(EngineSignal.ContactListReceived, requestId, Read<IContactItem>(a => a.Contacts.Select(c => c.Copy())));
		}

		public void ContactGet(string requestId, int contactId)
		{
			Answer(EngineSignal.ContactReceived, requestId, Read<IContactItem>(a => a.Contacts.Where(c => c.ID == contactId).Select(c => c.Copy())).FirstOrDefault());
		}

		public void ContactAdd(string requestId, IContactItem contact)
		{
			ContactItem added = (ContactItem)contact.Copy();
			Change(null, EngineSignal.ContactAdded, a =>
			{
				added.ID = a.Contacts.Select(c => c.ID).DefaultIfEmpty(0).Max() + 1;
				added.Version = 1;
				a.Contacts.Add(added);
				return true;
			});
			Answer(EngineSignal.ContactAdded, requestId, added.ID == 0 ? null : added.Copy());
		}

		public void ContactEdit(string requestId, IContactItem contact)
		{
			Change(requestId, EngineSignal.ContactEdited, a =>
			{
				int index = a.Contacts.FindIndex(c => c.ID == contact.ID);
				if (index < 0)
					return false;
				ContactItem edited = (ContactItem)contact.Copy();
				edited.Version = a.Contacts[index].Version + 1;
				a.Contacts[index] = edited;
				return true;
			});
		}

		public void ContactDelete(string requestId, int contactId)
		{
			Change(requestId, EngineSignal.ContactDeleted, a => a.Contacts.RemoveAll(c => c.ID == contactId) > 0);
		}

		public void MissedCallCountGet(string requestId)
		{
			Answer(EngineSignal.MissedCallCountReceived, requestId, Read(a => new[] { a.MissedCallCount }).FirstOrDefault());
		}

		public void MissedCallCountReset()
		{
			Change(null, EngineSignal.MissedCallCountReceived, a => { a.MissedCallCount = 0; return true; });
		}

		public void DirectoryCategoriesGet(string requestId)
		{
			Answer(EngineSignal.DirectoryCategoriesReceived, requestId, Data.BusinessCategories.Cast<IBusinessCategory>().ToList());
		}

		public void DirectoryListGet(string requestId)
		{
			Answer(EngineSignal.DirectoryListReceived, requestId, Data.Directory.Cast<IDirectoryItem>().ToList());
		}

		/// <summary>
		/// The first field is looked for in the business names, the second in their cities; an empty
		/// field matches every business.
		/// </summary>
		public void DirectorySearch(string requestId, string param1, string param2)
		{
			List<IDirectoryItem> found = Data.Directory
				.Where(d => (d.Name ?? "").Contains(param1 ?? "", StringComparison.OrdinalIgnoreCase) && (d.City ?? "").Contains(param2 ?? "", StringComparison.OrdinalIgnoreCase))
				.Cast<IDirectoryItem>().ToList();
			Answer(EngineSignal.DirectorySearchReceived, requestId, found);
		}

		public void DirectoryTypesGet(string requestId)
		{
			Answer(EngineSignal.DirectoryTypesReceived, requestId, Data.BusinessTypes.Cast<IBusinessType>().ToList());
		}

		public void CallBalanceGet(string requestId)
		{
			Answer(EngineSignal.CallBalanceReceived, requestId, Read<ICallBalanceItem>(a => new[] { new CallBalanceItem(a.CallBalance, a.CallBalanceUpdated) }).FirstOrDefault());
		}

		public void MessagesGet(string requestId)
		{
			Answer(EngineSignal.MessagesReceived, requestId, Read<IMessageItem>(a => a.Messages.Select(m => new MessageItem(m.ID, m.Name, m.Address, m.From, m.Date, m.Unread, m.Media, m.Message))));
		}

		public void MessagesDelete(int[] messageIds)
		{
			Change(null, EngineSignal.MessagesReceived, a => a.Messages.RemoveAll(m => messageIds.Contains(m.ID)) > 0);
		}

		public void MessagesMarkRead(int[] messageIds)
		{
			Change(null, EngineSignal.MessagesReceived, a =>
			{
				a.Messages.Where(m => messageIds.Contains(m.ID)).ToList().ForEach(m => m.Unread = false);
				return true;
			});
		}

		public void MessageBoxStatusSet(bool enabled, string welcomeMessage)
		{
			Change(null, EngineSignal.MessagesReceived, a =>
			{
				a.MessageBoxEnabled = enabled;
				a.WelcomeMessage = welcomeMessage;
				return true;
			});
		}

		public void CallHistoryGet(string requestId)
		{
			Answer(EngineSignal.CallHistoryReceived, requestId, Read<ICallHistoryItem>(a => a.CallHistory.Select(h => h.Copy())));
		}

		public void CallHistoryDelete(string requestId, IEnumerable<int> callIds)
		{
			Change(requestId, EngineSignal.CallHistoryDeleted, a => a.CallHistory.RemoveAll(h => callIds.Contains(h.ID)) > 0);
		}

		public void BlacklistGet(string requestId)
		{
			Blacklist blacklist = new Blacklist();
			blacklist.AddRange(Read(a => a.Blacklist));
			Answer(EngineSignal.BlacklistReceived, requestId, blacklist);
		}

		public void BlacklistAdd(IBlacklist items)
		{
			Change(null, EngineSignal.BlacklistReceived, a =>
			{
				a.Blacklist.AddRange(items.Except(a.Blacklist));
				return true;
			});
		}

		public void BlacklistRemove(IBlacklist items)
		{
			Change(null, EngineSignal.BlacklistReceived, a => a.Blacklist.RemoveAll(items.Contains) > 0);
		}

		public void CredentialsSet(string userName, string password)
		{
			m_userName = userName;
			m_password = password;
		}

		public void CredentialsClear()
		{
			m_userName = null;
			m_password = null;
		}

		public void SipCredentialsSet(string userName, string password, string providerDomain)
		{
			m_sipUserName = userName;
		}

		public void RegistrationClear()
		{
			m_sipUserName = null;
		}

		/// <summary>
		/// The stand-in answers every request itself, so there is no server address to change.
		/// </summary>
		public void DefaultUrlSet(string url)
		{
		}

		public void AutoRejectSet(bool enabled)
		{
			m_autoReject = enabled;
		}

		public IstiCall* CallDial(string sipUri, string dialString, string name, DialSource dialSource)
		{
			IstiCall* call = NewCall(new EngineCallInfo { DialString = dialString, RemoteName = name, Direction = CallDirection.Outgoing });
			Dial(call, true);
			return call;
		}

		public IstiCall* VideoMessageCall(string uri, string phoneNumber, int messageId)
		{
			IstiCall* call = NewCall(new EngineCallInfo { DialString = phoneNumber, RemoteName = uri, Direction = CallDirection.Outgoing });
			m_calls[(IntPtr)call].KeepsHistory = false;
			Dial(call, false);
			return call;
		}

		/// <summary>
		/// Rings an incoming call from the given address. Only a phone registered with its SIP
		/// credentials can be reached, a blacklisted caller is not put through, and while auto-reject
		/// is on the call ends at once as a missed call.
		/// </summary>
		public bool Ring(string dialString, string remoteName)
		{
			if (m_sipUserName == null || Read(a => a.Blacklist).Contains(dialString))
				return false;
			IstiCall* call = NewCall(new EngineCallInfo { DialString = dialString, RemoteName = remoteName, Direction = CallDirection.Incoming });
			if (m_autoReject)
			{
				Disconnect(call);
				return false;
			}
			CallSignal(call, EngineSignal.CallIncoming, 0);
			CallSignal(call, EngineSignal.CallLocalRingCount, 1);
			return true;
		}

		/// <summary>
		/// The remote end of a call types shared text.
		/// </summary>
		public void RemoteTextSend(int callId, string text)
		{
			SstiTextMsg message = new SstiTextMsg { Call = (IstiCall*)callId, Text = GCHandle.Alloc(text) };
			try
			{
				Raise(EngineSignal.CallTextReceived, &message);
			}
			finally
			{
				message.Text.Free();
			}
		}

		/// <summary>
		/// What the remote end of a call has received: its DTMF digits and its shared text.
		/// </summary>
		public (string Dtmf, string Text) RemoteReceived(int callId)
		{
			lock (m_lock)
			{
				CallRecord record = m_calls[(IntPtr)callId];
				return (record.DtmfReceived, record.TextReceived);
			}
		}

		public void CallAnswer(IstiCall* call)
		{
			Connect(call);
		}

		public bool CallHangUp(IstiCall* call)
		{
			return Disconnect(call);
		}

		public bool CallReject(IstiCall* call)
		{
			return Disconnect(call);
		}

		public void CallDtmfSend(IstiCall* call, EstiDTMFDigit digit)
		{
			string tone = digit == EstiDTMFDigit.DTMF_DIGIT_POUND ? "#" : digit == EstiDTMFDigit.DTMF_DIGIT_ASTERISK ? "*" : ((int)digit - (int)EstiDTMFDigit.DTMF_DIGIT_0).ToString();
			lock (m_lock)
			{
				m_calls[(IntPtr)call].DtmfReceived += tone;
			}
		}

		public void CallTextSend(IstiCall* call, string text, SharedTextSource source)
		{
			lock (m_lock)
			{
				m_calls[(IntPtr)call].TextReceived += text;
			}
		}

		public EngineCallInfo CallInfoGet(IstiCall* call)
		{
			lock (m_lock)
			{
				return m_calls[(IntPtr)call].Info;
			}
		}

		public void RemoteLogEventSend(string message)
		{
			System.Diagnostics.Trace.WriteLine(message);
		}

		public void Shutdown()
		{
			m_incomingCalls.Dispose();
			foreach (IntPtr call in m_calls.Keys.ToList())
			{
				Disconnect((IstiCall*)call);
			}
			Save();
		}

		private IstiCall* NewCall(EngineCallInfo info)
		{
			info.IsSipProtocol = true;
			info.IsDtmfSupported = true;
			info.IsSharedTextSupported = true;
			IntPtr call = (IntPtr)System.Threading.Interlocked.Increment(ref s_lastCallId);
			lock (m_lock)
			{
				m_calls.Add(call, new CallRecord { Info = info });
			}
			return (IstiCall*)call;
		}

		/// <summary>
		/// Dials as an engine does once the request has returned: the caller, on its own context
		/// (the program's window) where it has one, first takes the call it is handed. Then the call
		/// is dialing, a phone at the remote end rings, and it answers once it has rung.
		/// </summary>
		private void Dial(IstiCall* call, bool rings)
		{
			IntPtr handle = (IntPtr)call;
			(SynchronizationContext.Current ?? new SynchronizationContext()).Post(_ =>
			{
				CallSignal((IstiCall*)handle, EngineSignal.CallDialing, 0);
				if (rings)
					CallSignal((IstiCall*)handle, EngineSignal.CallRemoteRingCount, 1);
				RemoteAnswer((IstiCall*)handle);
			}, null);
		}

		/// <summary>
		/// Rings the calls written into the store's file since the last look, and removes them
		/// there; a file being written, or gone, is read at the next look.
		/// </summary>
		private void RingIncomingCalls()
		{
			List<Caller> callers;
			lock (m_lock)
			{
				try
				{
					callers = JsonSerializer.Deserialize<Store>(File.ReadAllText(m_storePath), s_json).IncomingCalls;
				}
				catch (Exception e) when (e is IOException || e is JsonException)
				{
					return;
				}
				if (callers.Count == 0)
					return;
				Data.IncomingCalls.Clear();
				Save();
			}
			foreach (Caller caller in callers)
			{
				Ring(caller.DialString, caller.RemoteName);
			}
		}

		/// <summary>
		/// The remote end answers once it has rung, unless the call has ended by then.
		/// </summary>
		private void RemoteAnswer(IstiCall* call)
		{
			IntPtr handle = (IntPtr)call;
			Task.Delay(RingTime).ContinueWith(_ => Connect((IstiCall*)handle));
		}

		private void Connect(IstiCall* call)
		{
			lock (m_lock)
			{
				CallRecord record = m_calls[(IntPtr)call];
				if (record.Ended || record.Connected != null)
					return;
				record.Connected = DateTime.Now;
			}
			CallSignal(call, EngineSignal.CallEstablishing, 0);
			CallSignal(call, EngineSignal.CallConferencing, 0);
		}

		/// <summary>
		/// Ends a call and writes its history entry: the time it started, who was at the other end,
		/// and how long it was connected; an incoming call that was never answered counts as missed.
		/// </summary>
		private bool Disconnect(IstiCall* call)
		{
			CallRecord record;
			lock (m_lock)
			{
				record = m_calls[(IntPtr)call];
				if (record.Ended)
					return false;
				record.Ended = true;
			}
			if (record.KeepsHistory)
			{
				bool outgoing = record.Info.Direction == CallDirection.Outgoing;
				int duration = record.Connected == null ? 0 : (int)(DateTime.Now - record.Connected.Value).TotalSeconds;
				Change(null, EngineSignal.CallHistoryReceived, a =>
				{
					int id = a.CallHistory.Select(h => h.ID).DefaultIfEmpty(0).Max() + 1;
					a.CallHistory.Add(new CallHistoryItem(id, record.Started, record.Info.RemoteName, record.Info.DialString, record.Info.DialString, outgoing, outgoing ? "Dialed" : record.Connected == null ? "Missed" : "Answered", "", duration));
					if (!outgoing && record.Connected == null)
						a.MissedCallCount++;
					return true;
				});
			}
			CallSignal(call, EngineSignal.CallDisconnected, 0);
			return true;
		}

		/// <summary>
		/// Signals a call's change through the engine's event queue; once a call has ended, only
		/// its disconnection is signaled.
		/// </summary>
		private void CallSignal(IstiCall* call, EngineSignal signal, int value)
		{
			IntPtr handle = (IntPtr)call;
			m_queue.PostEvent(new Action(() =>
			{
				lock (m_lock)
				{
					if (m_calls[handle].Ended && signal != EngineSignal.CallDisconnected)
						return;
				}
				std.PinnedCallbackData data = new std.PinnedCallbackData { Call = (IstiCall*)handle, Signal = signal, Value = value };
				Raise(signal, &data);
			}));
		}
	}
}
