/*
 * Serializable pairing of a purchase name, its iOS name and purchase type.
 */
using System;
using Reign;

[Serializable]
public class PurchaseDescriber
{
	public string name;

	public string iOSname;

	public InAppPurchaseTypes purchaseType;
}
