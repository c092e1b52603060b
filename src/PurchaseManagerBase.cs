using System;
using UnityEngine;
using Reign;

/// <summary>
/// Manager des achats intégrés ; premium_noads donne le flag isPremium.
/// Utilise la classe de base Singleton.
/// </summary>
public class PurchaseManagerBase : ZALVIRA.SingletonPersist<PurchaseManagerBase> {

	public bool enablePurchasesAPI = true;
	public PurchaseDescriber[] products;

	void Start(){
		if(enablePurchasesAPI && products != null){
			InAppPurchaseManager.Init(Array.ConvertAll(products, p => p.name), (created) => { Debug.Log("Store init: " + created); });
		}
	}

	public void BuyProduct(string name){
		InAppPurchaseManager.BuyProduct(name, OnPurchased);
	}

	public void Restore(){
		InAppPurchaseManager.RestorePurchases(OnPurchased);
	}

	// Called for a purchase and for each restored product.
	void OnPurchased(string id, bool succeeded){
		if(succeeded && id == "premium_noads"){
			PlayerPrefs.SetInt(AppManagers.UserActions_ISPREMIUM, 1);
			PlayerPrefs.Save();
		}
	}
}
