/*
 * Exposes an IconControl to UI Automation clients such as screen readers. It reports the control
 * as a custom control, named from the control's Name and identified by its Uid. When a client asks
 * for the Value pattern, GetPattern returns this peer itself, so the control's IconType enum name
 * is read as its value through Value. The value can only be read: IsReadOnly is always true and
 * SetValue always throws.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Melralix.UI.Controls;

namespace Melralix.UI.AutomationPeers;

/// <summary>
/// A dedicated AutomationPeer for the <see cref="IconControl"/> interface.
/// It exposes the icon type for the <see cref="IconControl"/>.
/// </summary>
public class IconControlAutomationPeer : UIElementAutomationPeer, IValueProvider
{
	/// <summary>
	/// Base constructor for the IconControlAutomationPeer object.
	/// </summary>
	/// <param name="owner">The owner UI element.</param>
	public IconControlAutomationPeer(IconControl owner)
		: base(owner)
	{
		OwningControl = owner;
	}

	/// <summary>
	/// Gets the owner IconControl object.
	/// </summary>
	public IconControl OwningControl { get; set; }

	/// <summary>
	/// Gets the value of the control, in this case the icon type.
	/// </summary>
	public string Value
	{
		get
		{
			// The enum's member name is returned as text and read fresh on each call, so it
			// follows later IconType changes.
			return OwningControl.IconType.ToString();
		}
	}

	/// <summary>
	/// Gets a value indicating whether this System.Windows.Automation.Provider.IValueProvider
	/// is read-only. Always returns true.
	/// </summary>
	public bool IsReadOnly
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// Provides pattern values to the Framework.
	/// </summary>
	/// <param name="patternInterface">The pattern being requested.</param>
	/// <returns>The pattern implementation.</returns>
	public override object GetPattern(PatternInterface patternInterface)
	{
		// Returning this peer is what makes Value, IsReadOnly and SetValue reachable; any other
		// pattern is left to the base peer.
		if (patternInterface == PatternInterface.Value)
		{
			return this;
		}

		return base.GetPattern(patternInterface);
	}

	/// <summary>
	/// Gets the class name for the control.
	/// </summary>
	/// <returns>The class name string.</returns>
	protected override string GetClassNameCore()
	{
		return "IconControl";
	}

	/// <summary>
	/// Gets the automation control type for the control.
	/// </summary>
	/// <returns>Returns the Custom control type.</returns>
	protected override AutomationControlType GetAutomationControlTypeCore()
	{
		return AutomationControlType.Custom;
	}

	/// <summary>
	/// Gets the name of the control.
	/// </summary>
	/// <returns>The name string.</returns>
	protected override string GetNameCore()
	{
		return OwningControl.Name;
	}

	/// <summary>
	/// Gets the automation ID for the control.
	/// </summary>
	/// <returns>The string ID.</returns>
	protected override string GetAutomationIdCore()
	{
		return OwningControl.Uid;
	}

	/// <summary>
	/// The value is read-only; always throws an InvalidOperationException.
	/// </summary>
	/// <param name="value">This parameter is not used.</param>
	public void SetValue(string value)
	{
		// Throwing matches IsReadOnly being true, so automation clients cannot change the icon
		// through this pattern.
		throw new InvalidOperationException();
	}
}
