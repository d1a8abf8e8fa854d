/*
 * Declares an empty class; nothing here uses the imported store types.
 */
using Soomla.Store;

public class StoreAssetsEditor {
  
}
