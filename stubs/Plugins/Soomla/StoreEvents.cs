// Stand-in for the Soomla store SDK (Soomla.Store): the store events and item types the game names.
// Billing is not rebuilt: nothing ever raises a purchase, so every item stays unpaid.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
    public class VirtualItem { }
    public class PurchasableVirtualItem : VirtualItem { }
    public class VirtualGood : PurchasableVirtualItem { }
    public class EquippableVG : VirtualGood { }
    public class UpgradeVG : VirtualGood { }
    public class VirtualCurrency : VirtualItem { }

    /// <summary>
    /// No code here raises any of these events, so handlers on OnSoomlaStoreInitialized,
    /// OnBillingSupported or the balance events never run, whereas the Soomla SDK raises them as
    /// its store starts and balances change.
    /// </summary>
    public static class StoreEvents
    {
        public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static event Action<PurchasableVirtualItem> OnMarketRefund;
        public static event Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static event Action<EquippableVG> OnGoodEquipped;
        public static event Action<EquippableVG> OnGoodUnEquipped;
        public static event Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
        public static event Action OnBillingSupported;
        public static event Action OnBillingNotSupported;
        public static event Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
        public static event Action<PurchasableVirtualItem> OnItemPurchaseStarted;
        public static event Action<string> OnUnexpectedErrorInStore;
        public static event Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
        public static event Action<VirtualGood, int, int> OnGoodBalanceChanged;
        public static event Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
        public static event Action OnRestoreTransactionsStarted;
        public static event Action<bool> OnRestoreTransactionsFinished;
        public static event Action OnSoomlaStoreInitialized;
        public static event Action OnIabServiceStarted;
        public static event Action OnIabServiceStopped;
    }
}
