/*
 * Registers itself with the OUYA SDK for purchase, receipt, resume and menu callbacks while it
 * exists, and requests a purchase each time Fire3 is released. Registration in Awake is paired
 * with unregistration in OnDestroy, so the SDK keeps no listener for a destroyed object. Every
 * callback body is empty, so results of a purchase or receipt request arrive but are not acted on.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class IAP : MonoBehaviour, OuyaSDK.IPurchaseListener, OuyaSDK.IResumeListener, OuyaSDK.IMenuButtonUpListener, OuyaSDK.IMenuAppearingListener, OuyaSDK.IGetReceiptsListener {
	
	public virtual  void Awake () {
    OuyaSDK.registerPurchaseListener(this);
    OuyaSDK.registerResumeListener(this);
    OuyaSDK.registerMenuButtonUpListener(this);
    OuyaSDK.registerMenuAppearingListener(this);
		OuyaSDK.registerGetReceiptsListener(this);
	}
  
  public virtual  void OnDestroy () {
    OuyaSDK.unregisterPurchaseListener(this);
    OuyaSDK.unregisterResumeListener(this);
    OuyaSDK.unregisterMenuButtonUpListener(this);
    OuyaSDK.unregisterMenuAppearingListener(this);
		OuyaSDK.unregisterGetReceiptsListener(this);
  }
  
  public virtual  void FixedUpdate () {
    if (Input.GetButtonUp("Fire3"))
    {
      Buy();
    }
  }
  
  public virtual  void Buy () {
    // The string is the product identifier handed to the SDK; each press starts a new request.
    OuyaSDK.requestPurchase("PowerUp-Donate");
  }
  
  public virtual void OuyaPurchaseOnSuccess(OuyaSDK.Product product){
  }
  
  public virtual void OuyaPurchaseOnFailure(int errorCode, string errorMessage){
  }
  
  public virtual void OuyaPurchaseOnCancel(){
  }
	
	public virtual void OuyaGetReceiptsOnSuccess(List<OuyaSDK.Receipt> receipts){
	}
	
	public virtual void OuyaGetReceiptsOnFailure(int errorCode, string errorMessage){
	}
	
	public virtual void OuyaGetReceiptsOnCancel(){
	}
  
  public virtual void OuyaOnResume(){
  }
  
  public virtual void OuyaMenuButtonUp(){
  }
  
  public virtual void OuyaMenuAppearing(){
  }
  
}
