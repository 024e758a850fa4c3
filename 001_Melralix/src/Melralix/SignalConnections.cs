/*
 * The connect side of the signal connections: each keeps the delegate it was made with, hands it
 * to the engine as the callback of a signal, and gives the connection back to the engine when it
 * is disposed.
 */
namespace Melralix
{
	internal unsafe partial class VaSignalConnection
	{
		/// <summary>
		/// Holding the delegate in a field keeps it reachable for as long as this object is. It
		/// also gives Connect the same delegate that the base constructor received.
		/// </summary>
		private readonly System.Delegate m_delegate;

		public VaSignalConnection(System.Delegate del)
			: base(del)
		{
			m_delegate = del;
		}

		/// <summary>
		/// Overwrites m_signalConnection without releasing one already held, so Disconnect must run
		/// between two calls to Connect.
		/// </summary>
		internal void Connect(Engine engine, EngineSignal signal)
		{
			m_signalConnection = engine.SignalConnect(signal, m_delegate);
		}

		private void Disconnect()
		{
			// Disconnect reaches the engine through Engine, not through the engine that was passed
			// to Connect.
			Engine.SignalDisconnect(m_signalConnection);
			// Nulling the field afterwards means a second Disconnect passes null to
			// SignalDisconnect rather than a pointer the engine already took back.
			m_signalConnection = null;
		}
	}

	internal unsafe partial class FpSignalConnection
	{
		/// <summary>
		/// Like VoidSignalConnection, this part keeps no copy of del and has no Connect, so del
		/// goes only to the base constructor.
		/// </summary>
		public FpSignalConnection(System.Delegate del)
			: base(del)
		{
		}

		private void Disconnect()
		{
			Engine.SignalDisconnect(m_signalConnection);
			m_signalConnection = null;
		}
	}

	internal unsafe partial class RnSignalConnection
	{
		private readonly System.Delegate m_delegate;

		public RnSignalConnection(System.Delegate del)
			: base(del)
		{
			m_delegate = del;
		}

		internal void Connect(Engine engine, EngineSignal signal)
		{
			// The caller chooses the signal, so this class does not fix which EngineSignal it is
			// connected to.
			m_signalConnection = engine.SignalConnect(signal, m_delegate);
		}

		private void Disconnect()
		{
			Engine.SignalDisconnect(m_signalConnection);
			m_signalConnection = null;
		}
	}

	internal unsafe partial class RoSignalConnection
	{
		private readonly System.Delegate m_delegate;

		public RoSignalConnection(System.Delegate del)
			: base(del)
		{
			m_delegate = del;
		}

		internal void Connect(Engine engine, EngineSignal signal)
		{
			m_signalConnection = engine.SignalConnect(signal, m_delegate);
		}

		private void Disconnect()
		{
			Engine.SignalDisconnect(m_signalConnection);
			m_signalConnection = null;
		}
	}

	internal unsafe partial class VoidSignalConnection
	{
		/// <summary>
		/// Same shape as FpSignalConnection: del reaches only the base constructor.
		/// </summary>
		public VoidSignalConnection(System.Delegate del)
			: base(del)
		{
		}

		private void Disconnect()
		{
			Engine.SignalDisconnect(m_signalConnection);
			m_signalConnection = null;
		}
	}

	internal unsafe partial class TextMsgSignalConnection
	{
		/// <summary>
		/// Same pattern as VaSignalConnection. The field, Connect and Disconnect differ only in the
		/// class they belong to.
		/// </summary>
		private readonly System.Delegate m_delegate;

		public TextMsgSignalConnection(System.Delegate del)
			: base(del)
		{
			m_delegate = del;
		}

		internal void Connect(Engine engine, EngineSignal signal)
		{
			m_signalConnection = engine.SignalConnect(signal, m_delegate);
		}

		private void Disconnect()
		{
			Engine.SignalDisconnect(m_signalConnection);
			m_signalConnection = null;
		}
	}

	internal unsafe partial class SignalConnectionGuard
	{
		private readonly System.Delegate m_delegate;

		public SignalConnectionGuard(System.Delegate del)
			: base(del)
		{
			m_delegate = del;
		}

		internal void Connect(Engine engine, EngineSignal signal)
		{
			m_signalConnection = engine.SignalConnect(signal, m_delegate);
		}

		/// <summary>
		/// The release step is named DeleteSignalConnection here, though it does the same work as
		/// Disconnect elsewhere in this file.
		/// </summary>
		private void DeleteSignalConnection()
		{
			Engine.SignalDisconnect(m_signalConnection);
			m_signalConnection = null;
		}
	}

	internal unsafe partial class SignalConnectionTracker
	{
		private readonly System.Delegate m_delegate;

		public SignalConnectionTracker(System.Delegate del)
			: base(del)
		{
			m_delegate = del;
		}

		internal void Connect(Engine engine, EngineSignal signal)
		{
			m_signalConnection = engine.SignalConnect(signal, m_delegate);
		}

		/// <summary>
		/// Same renamed release step as in SignalConnectionGuard.
		/// </summary>
		private void DeleteSignalConnection()
		{
			Engine.SignalDisconnect(m_signalConnection);
			m_signalConnection = null;
		}
	}

	internal unsafe partial class NativeSignalHandle
	{
		/// <summary>
		/// Because m_delegate is readonly, it can be set only in a constructor or initializer of
		/// this class, and this part declares neither.
		/// </summary>
		private readonly System.Delegate m_delegate;

		internal void Connect(Engine engine, EngineSignal signal)
		{
			m_signalConnection = engine.SignalConnect(signal, m_delegate);
		}

		private void Disconnect()
		{
			Engine.SignalDisconnect(m_signalConnection);
			m_signalConnection = null;
		}
	}

	internal unsafe partial class CategoryReceivedSignal
	{
		private readonly System.Delegate m_delegate;

		public CategoryReceivedSignal(System.Delegate del)
			: base(del)
		{
			m_delegate = del;
		}

		/// <summary>
		/// Each class from here to ItemsReceivedSignal repeats the VaSignalConnection pattern:
		/// store del, connect with it, then release and null the pointer.
		/// </summary>
		internal void Connect(Engine engine, EngineSignal signal)
		{
			m_signalConnection = engine.SignalConnect(signal, m_delegate);
		}

		private void Disconnect()
		{
			Engine.SignalDisconnect(m_signalConnection);
			m_signalConnection = null;
		}
	}

	internal unsafe partial class ListReceivedSignal
	{
		private readonly System.Delegate m_delegate;

		public ListReceivedSignal(System.Delegate del)
			: base(del)
		{
			m_delegate = del;
		}

		internal void Connect(Engine engine, EngineSignal signal)
		{
			m_signalConnection = engine.SignalConnect(signal, m_delegate);
		}

		private void Disconnect()
		{
			Engine.SignalDisconnect(m_signalConnection);
			m_signalConnection = null;
		}
	}

	internal unsafe partial class TypeReceivedSignal
	{
		private readonly System.Delegate m_delegate;

		public TypeReceivedSignal(System.Delegate del)
			: base(del)
		{
			m_delegate = del;
		}

		internal void Connect(Engine engine, EngineSignal signal)
		{
			m_signalConnection = engine.SignalConnect(signal, m_delegate);
		}

		private void Disconnect()
		{
			Engine.SignalDisconnect(m_signalConnection);
			m_signalConnection = null;
		}
	}

	internal unsafe partial class BalanceReceivedSignal
	{
		private readonly System.Delegate m_delegate;

		public BalanceReceivedSignal(System.Delegate del)
			: base(del)
		{
			m_delegate = del;
		}

		internal void Connect(Engine engine, EngineSignal signal)
		{
			m_signalConnection = engine.SignalConnect(signal, m_delegate);
		}

		private void Disconnect()
		{
			// As in every Disconnect here, the field is cleared only after SignalDisconnect
			// returns, so if that call throws, the pointer is still held.
			Engine.SignalDisconnect(m_signalConnection);
			m_signalConnection = null;
		}
	}

	internal unsafe partial class ItemsReceivedSignal
	{
		private readonly System.Delegate m_delegate;

		public ItemsReceivedSignal(System.Delegate del)
			: base(del)
		{
			m_delegate = del;
		}

		internal void Connect(Engine engine, EngineSignal signal)
		{
			m_signalConnection = engine.SignalConnect(signal, m_delegate);
		}

		private void Disconnect()
		{
			Engine.SignalDisconnect(m_signalConnection);
			m_signalConnection = null;
		}
	}

}
