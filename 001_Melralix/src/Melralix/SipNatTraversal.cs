namespace Melralix
{
	///
	/// Sip NAT traversal enum declarations
	///
	public enum SipNatTraversal
	{
		Disabled = 0,
		EnabledNoTurn = 1, // Was called "EnabledNoRelay"
		EnabledMayUseTurn,
		Tunneling
	};
};
