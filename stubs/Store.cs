// Stand-in for the store's billing: it takes no payment, so every purchase is refused.
using UnityEngine;

public static class Store
{
	public static void Purchase(string productId, System.Action<bool> done)
	{
		Debug.Log("Store: purchase of " + productId + " refused (no billing here)");
		done?.Invoke(false);
	}
}
