// Stand-in for the console's store SDK, not its code: a billing stand-in with what IAP calls. A
// purchase request is printed and always answered unpaid.
using System;
using System.Collections.Generic;

public static class OuyaSDK
{
	public class Product { }
	public class Receipt { }

	public interface IPurchaseListener
	{
		void OuyaPurchaseOnSuccess(Product product);
		void OuyaPurchaseOnFailure(int errorCode, string errorMessage);
		void OuyaPurchaseOnCancel();
	}

	public interface IGetReceiptsListener
	{
		void OuyaGetReceiptsOnSuccess(List<Receipt> receipts);
		void OuyaGetReceiptsOnFailure(int errorCode, string errorMessage);
		void OuyaGetReceiptsOnCancel();
	}

	public interface IResumeListener { void OuyaOnResume(); }
	public interface IMenuButtonUpListener { void OuyaMenuButtonUp(); }
	public interface IMenuAppearingListener { void OuyaMenuAppearing(); }

	static List<(Type kind, object listener)> listeners = new List<(Type, object)>();

	public static void registerPurchaseListener(IPurchaseListener listener) { listeners.Add((typeof(IPurchaseListener), listener)); }
	public static void registerResumeListener(IResumeListener listener) { listeners.Add((typeof(IResumeListener), listener)); }
	public static void registerMenuButtonUpListener(IMenuButtonUpListener listener) { listeners.Add((typeof(IMenuButtonUpListener), listener)); }
	public static void registerMenuAppearingListener(IMenuAppearingListener listener) { listeners.Add((typeof(IMenuAppearingListener), listener)); }
	public static void registerGetReceiptsListener(IGetReceiptsListener listener) { listeners.Add((typeof(IGetReceiptsListener), listener)); }
	public static void unregisterPurchaseListener(IPurchaseListener listener) { listeners.Remove((typeof(IPurchaseListener), listener)); }
	public static void unregisterResumeListener(IResumeListener listener) { listeners.Remove((typeof(IResumeListener), listener)); }
	public static void unregisterMenuButtonUpListener(IMenuButtonUpListener listener) { listeners.Remove((typeof(IMenuButtonUpListener), listener)); }
	public static void unregisterMenuAppearingListener(IMenuAppearingListener listener) { listeners.Remove((typeof(IMenuAppearingListener), listener)); }
	public static void unregisterGetReceiptsListener(IGetReceiptsListener listener) { listeners.Remove((typeof(IGetReceiptsListener), listener)); }

	/// <summary>
	/// Prints the request, then calls OuyaPurchaseOnFailure with −1 on every registered purchase
	/// listener at once, never success or cancel. The console's SDK instead asks the store and
	/// answers through the listener later.
	/// </summary>
	public static void requestPurchase(string purchasable)
	{
		Console.WriteLine("store: purchase " + purchasable + " requested, unpaid");
		foreach (var l in listeners.ToArray())
			if (l.kind == typeof(IPurchaseListener))
				((IPurchaseListener)l.listener).OuyaPurchaseOnFailure(-1, "not paid");
	}
}
