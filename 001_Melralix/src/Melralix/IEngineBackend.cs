/*
 * Defines what the managed side needs from the engine: connecting callbacks to signals, asking for
 * data, setting account and call options, and controlling calls through engine handles. A pointer
 * returned by SignalConnect is the one later given to SignalDisconnect. A pointer returned by
 * CallDial or VideoMessageCall is what the call methods take. EngineSignal names the signals a
 * callback can be connected to, and EngineCallInfo is what CallInfoGet returns for one call
 * handle.
 */
using System;
using System.Collections.Generic;
using Melralix.Calling;
using Melralix.Models.Blacklist;
using Melralix.Models.Contact;

namespace Melralix
{
	/// <summary>
	/// The videophone engine as the managed wrapper sees it. A signal calls each callback connected
	/// to it with a pointer to the signal's data; requests that take a request id are answered
	/// through their signal with that id. Call handles are the engine's own and are only handed back
	/// to it.
	/// </summary>
	public unsafe interface IEngineBackend
	{
		/// <summary>
		/// Delegate is untyped, so the compiler does not check that a callback's parameters fit the
		/// data its signal passes.
		/// </summary>
		CstiSignalConnection* SignalConnect(EngineSignal signal, Delegate callback);
		void SignalDisconnect(CstiSignalConnection* connection);

		void ConfigurationGet(string requestId);
		void ContactListGet(string requestId);
		void ContactGet(string requestId, int contactId);
		void ContactAdd(string requestId, IContactItem contact);
		void ContactEdit(string requestId, IContactItem contact);
		void ContactDelete(string requestId, int contactId);
		void MissedCallCountGet(string requestId);
		/// <summary>
		/// Like MessagesDelete, BlacklistAdd and the setters below, this takes no request id, so
		/// there is no id to match an answer against.
		/// </summary>
		void MissedCallCountReset();
		void DirectoryCategoriesGet(string requestId);
		void DirectoryListGet(string requestId);
		void DirectorySearch(string requestId, string param1, string param2);
		void DirectoryTypesGet(string requestId);
		void CallBalanceGet(string requestId);
		void MessagesGet(string requestId);
		void MessagesDelete(int[] messageIds);
		void MessagesMarkRead(int[] messageIds);
		void MessageBoxStatusSet(bool enabled, string welcomeMessage);
		void CallHistoryGet(string requestId);
		void CallHistoryDelete(string requestId, IEnumerable<int> callIds);
		void BlacklistGet(string requestId);
		void BlacklistAdd(IBlacklist items);
		void BlacklistRemove(IBlacklist items);

		void CredentialsSet(string userName, string password);
		void SipCredentialsSet(string userName, string password, string providerDomain);
		void RegistrationClear();
		void CredentialsClear();
		void DefaultUrlSet(string url);
		void AutoRejectSet(bool enabled);

		IstiCall* CallDial(string sipUri, string dialString, string name, DialSource dialSource);
		IstiCall* VideoMessageCall(string uri, string phoneNumber, int messageId);
		void CallAnswer(IstiCall* call);
		/// <summary>
		/// Hang-up and reject each return a bool, while CallAnswer returns nothing.
		/// </summary>
		bool CallHangUp(IstiCall* call);
		bool CallReject(IstiCall* call);
		void CallDtmfSend(IstiCall* call, EstiDTMFDigit digit);
		void CallTextSend(IstiCall* call, string text, SharedTextSource source);
		EngineCallInfo CallInfoGet(IstiCall* call);

		void RemoteLogEventSend(string message);
		void Shutdown();
	}

	/// <summary>
	/// Values run from 0 in declaration order, so ConfigurationReceived is 0 and
	/// CallInterpreterInfoChanged is 24. Inserting a member shifts every later value.
	/// </summary>
	public enum EngineSignal
	{
		ConfigurationReceived,
		ContactListReceived,
		ContactReceived,
		ContactAdded,
		ContactEdited,
		ContactDeleted,
		MissedCallCountReceived,
		DirectoryCategoriesReceived,
		DirectoryListReceived,
		DirectorySearchReceived,
		DirectoryTypesReceived,
		CallBalanceReceived,
		MessagesReceived,
		CallHistoryReceived,
		CallHistoryDeleted,
		BlacklistReceived,
		CallIncoming,
		CallDialing,
		CallEstablishing,
		CallConferencing,
		CallDisconnected,
		CallLocalRingCount,
		CallRemoteRingCount,
		CallTextReceived,
		CallInterpreterInfoChanged
	}

	/// <summary>
	/// What the engine knows of one call's remote end.
	/// </summary>
	public class EngineCallInfo
	{
		public string DialString;
		public string RemoteName;
		public CallDirection Direction;
		public bool IsSipProtocol;
		public bool IsTransferable;
		public bool IsDtmfSupported;
		public bool IsSharedTextSupported;
		/// <summary>
		/// Each kind of remote end is its own flag, so the type itself does not stop more than one
		/// of them from being true.
		/// </summary>
		public bool IsRemoteHoldServer;
		public bool IsRemoteInterpreter;
		public bool IsRemoteTechSupport;
		public bool IsRemoteVRI;
		public bool IsRemoteFENRETECDevice;
		public bool IsRemoteVideoPhone;
		public bool IsRemoteSVRSDevice;
		public string InterpreterId;
		public string InterpreterName;
	}
}
