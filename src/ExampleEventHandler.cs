/*
 * Subscribes one instance method to each of nineteen static StoreEvents events when constructed.
 * Every handler body is empty, so store purchases, refunds, equipping, upgrades, balance changes,
 * billing support, restore transactions, initialisation and IAB service start and stop are
 * received and ignored. Each handler's parameter list must match its event's delegate type, or the
 * matching += in the constructor will not compile.
 */
using Soomla.Store;
using System;
using System.Collections.Generic;

public class ExampleEventHandler
{
  // Register all events within the constructor
  public ExampleEventHandler() {
    // Each += adds this instance's method to a static event, so constructing a second instance
    // registers a second full set and every event then calls both.
    StoreEvents.OnMarketPurchase += onMarketPurchase;
    StoreEvents.OnMarketRefund += onMarketRefund;
    StoreEvents.OnItemPurchased += onItemPurchased; 
    StoreEvents.OnGoodEquipped += onGoodEquipped;
    StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
    StoreEvents.OnGoodUpgrade += onGoodUpgrade;
    StoreEvents.OnBillingSupported += onBillingSupported;
    StoreEvents.OnBillingNotSupported += onBillingNotSupported;
    StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
    StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
    StoreEvents.OnUnexpectedErrorInStore += onUnexpectedErrorInStore;
    StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
    StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
    StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
    StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
    StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
    StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
    StoreEvents.OnIabServiceStarted += onIabServiceStarted;
    StoreEvents.OnIabServiceStopped += onIabServiceStopped;
  }
  
  // Implement all methods that gets called on events on any plaform
  public void onMarketPurchase(PurchasableVirtualItem pvi, String payload, 
                               Dictionary<String, String> extra){}
  /// <summary>
  /// Handler bodies are left empty, so adding behaviour means filling in the method for the event
  /// concerned; the subscription is already in place.
  /// </summary>
  public void onMarketRefund(PurchasableVirtualItem pvi){}
  public void onItemPurchased(PurchasableVirtualItem pvi, string payload){}
  public void onGoodEquipped(EquippableVG good){}
  public void onGoodUnequipped(EquippableVG good){}
  public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade){}
  public void onBillingSupported(){}
  public void onBillingNotSupported(){}
  public void onMarketPurchaseStarted(PurchasableVirtualItem pvi){}
  public void onItemPurchaseStarted(PurchasableVirtualItem pvi){}
  public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi){}
  public void onUnexpectedErrorInStore(string message){}
  public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded){}
  public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded){}
  public void onRestoreTransactionsStarted(){}
  public void onRestoreTransactionsFinished(bool success){}
  public void onSoomlaStoreInitialized() {}
  public void onIabServiceStarted() {}
  public void onIabServiceStopped() {}
}
