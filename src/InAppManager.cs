/*
 * Wraps ANDROID_InAppBilling purchases for a no-ads unlock and a gift-machine entry, and applies
 * their results through GameManager. Purchase methods show a waiting banner; the gift-machine
 * purchase also switches GameState to Purchasing. The Transaction and Restore callbacks then grant
 * coins or the no-ads flag. Only while the state is still Purchasing do they move the UI on to the
 * gift machine or back to the menu. ProductsID must hold the gift product at index 0 and the
 * no-ads product at index 1, because the callbacks compare against those slots.
 */
using UnityEngine;
using System.Collections;

public class InAppManager : MonoBehaviour
{
    /// <summary>
    /// Index 0 is matched to the gift-machine purchase and index 1 to no-ads. The entries must
    /// equal the identifiers the store reports.
    /// </summary>
    public string[] ProductsID;
    /// <summary>
    /// Collects restored identifiers separated by spaces for the log in RestoreCompleted. It starts
    /// as null and is never cleared.
    /// </summary>
    private string restoreProductsId;
    private bool _hasLoad;

    private string waitingMsg;
    private string allObjUnlockedMsg;
    private string comeBackScene;

    /// <summary>
    /// Caches localized messages, then initialises the billing wrapper once at startup.
    /// </summary>
    IEnumerator Start()
    {
        waitingMsg = SmartLocalization.LanguageManager.Instance.GetTextValue("tutorial.wait");
        allObjUnlockedMsg = SmartLocalization.LanguageManager.Instance.GetTextValue("giftmachine.allunlock");

        ANDROID_InAppBilling.init();
        yield break;
    }


    /// <summary>
    /// Sets _hasLoad on the first mouse or touch release; it stays true afterwards.
    /// </summary>
    void Update()
    {
        
        if (Input.GetMouseButtonUp(0) && !_hasLoad )
        {
            _hasLoad = true;
        }
    }
    /// <summary>
    /// Grants the product that matches the reported identifier; any other identifier is only
    /// logged.
    /// </summary>
    void TransactionPurchased(string productIdentifier)
    {
        if (productIdentifier == ProductsID[0])
        {
            gmBuyed();
        }
        else if (productIdentifier == ProductsID[1])
        {
            noAdsBuyed();
        }

        Debug.Log("Successfully purchased: " + productIdentifier);

    }

    /// <summary>
    /// Any failure replaces the active banner with a failure banner. Only a gift-machine failure
    /// also restores the slide menu state.
    /// </summary>
    void TransactionFailed(string productIdentifier, string errorMessage)
    {



        Debug.Log("Transaction failed for : " + productIdentifier + " :" + errorMessage);

        GameManager.instance.bannerManager.HideActiveBanner();
        GameManager.instance.bannerManager.ShowBanner("purchase failed.", 2f, errorMessage);

        if (productIdentifier == ProductsID[0])
        {
            gmCancelledOrFailed();
        }

    }


    /// <summary>
    /// Only the no-ads product counts as restorable; any other restored identifier shows an error
    /// banner.
    /// </summary>
    void TransactionRestored(string productIdentifier)
    {
        restoreProductsId += productIdentifier + " ";
        
            if (productIdentifier == ProductsID[1])
            {
                noAdsBuyed();
                GameManager.instance.bannerManager.ShowBanner("restored", 2f, string.Empty);

            }
            else
            {
                GameManager.instance.bannerManager.ShowBanner("err", 2f, string.Empty);
            }
        
    }
    void TransactionCancelled(string productIdentifier)
    {


        GameManager.instance.bannerManager.HideActiveBanner();

        if (productIdentifier == ProductsID[0])
        {
            gmCancelledOrFailed();
        }


    }
    /// <summary>
    /// showMainMenu does nothing unless GameState is Purchasing, so outside a gift purchase only
    /// the banner is hidden.
    /// </summary>
    void RestoreCompleted()
    {

        Debug.Log("Restored " + restoreProductsId);

        GameManager.instance.bannerManager.HideActiveBanner();

        showMainMenu();
    }
    void RestoreFailed(string errorMessage)
    {

        GameManager.instance.bannerManager.HideActiveBanner();
        Debug.Log("Restore failed: " + errorMessage);

        GameManager.instance.bannerManager.ShowBanner("err.", 2f, string.Empty);
        showMainMenu();

    }


    /// <summary>
    /// When no-ads is already owned, it shows a short banner and skips the store.
    /// </summary>
    public void buyNoAds(string calledFrom = "")
    {
        waitingMsg = SmartLocalization.LanguageManager.Instance.GetTextValue("tutorial.wait");

        comeBackScene = calledFrom;

        if (GameManager.instance.adManager.PlayerHasBuyNoAds)
        {
            GameManager.instance.bannerManager.ShowBanner(SmartLocalization.LanguageManager.Instance.GetTextValue("inappmanager.adsbuyed"), 1f,"+1");
            return;
        }
        
        ANDROID_InAppBilling.tag = "com.example.slicing.inapp.buynoads";

        ANDROID_InAppBilling.purchase ("com.example.slicing.inapp.buynoads");

    }

    /// <summary>
    /// Reports ownership if no-ads is already bought; otherwise it shows the waiting banner for one
    /// second.
    /// </summary>
    public void restoreNoAds()
    {
        waitingMsg = SmartLocalization.LanguageManager.Instance.GetTextValue("tutorial.wait");

        if (GameManager.instance.adManager.PlayerHasBuyNoAds)
        {
            GameManager.instance.bannerManager.ShowBanner(SmartLocalization.LanguageManager.Instance.GetTextValue("inappmanager.adsbuyed"), 1f,"+1");
            return;
        }

        GameManager.instance.bannerManager.ShowBanner(waitingMsg, 1f, string.Empty);
    }

    public void noAdsBuyed()
    {

        GameManager.instance.adManager.PlayerHasBuyNoAds = true;
    }

    //--- gift menu stuff
    public void buyEnterGiftMachine()
    {


        waitingMsg = SmartLocalization.LanguageManager.Instance.GetTextValue("tutorial.wait");
        allObjUnlockedMsg = SmartLocalization.LanguageManager.Instance.GetTextValue("giftmachine.allunlock");

        // With no locked characters, the purchase is refused. Otherwise the slide menus are hidden
        // and a banner is shown with duration -1. GameState becomes Purchasing so gmBuyed and
        // gmCancelledOrFailed know the purchase started here.
        if (GameManager.instance.slideChars.getCountLockedChars() == 0)
        {
            //all characters unlocked
            GameManager.instance.bannerManager.ShowBannerWithColorAndSize(Color.black, allObjUnlockedMsg, 24, 2f, string.Empty, 56);

        }
        else
        {
            GameManager.instance.UI_SlideMenuScreen.SetActive(false);
            GameManager.instance.UI_ItemsHolder.SetActive(false);
            GameManager.instance.bannerManager.ShowBanner(waitingMsg, -1, string.Empty);
            GameManager.instance.GameState = GameManager.State.Purchasing;
            ANDROID_InAppBilling.tag = "com.example.slicing.inapp.buygift";
            ANDROID_InAppBilling.purchase("com.example.slicing.inapp.buygift");
        }
    }


    /// <summary>
    /// Adds 200 coins on every gift purchase. If the state is Purchasing, the gift machine opens
    /// and the state returns to Menu; otherwise only a banner is shown.
    /// </summary>
    public void gmBuyed()
    {
        GameManager.instance.bannerManager.HideActiveBanner();
        GameManager.instance.currencyManager.addCoinsToInventory(200);
        if (GameManager.instance.GameState == GameManager.State.Purchasing)
        {
            //go directly to gift state
            GameManager.instance.randomUnlockManager.ShowGiftMachine();
            GameManager.instance.GameState = GameManager.State.Menu;

        }
        else
            GameManager.instance.bannerManager.ShowBanner(SmartLocalization.LanguageManager.Instance.GetTextValue("gift_machine.charTitle"), 2f, string.Empty);
    }

    /// <summary>
    /// Undoes buyEnterGiftMachine's UI changes, but only while the state is still Purchasing.
    /// </summary>
    public void gmCancelledOrFailed()
    {

        if (GameManager.instance.GameState == GameManager.State.Purchasing)
        {
            GameManager.instance.UI_SlideMenuScreen.SetActive(true);
            GameManager.instance.UI_ItemsHolder.SetActive(true);

            GameManager.instance.GameState = GameManager.State.Menu;
            GameManager.instance.bannerManager.HideActiveBanner();

        }
    }

    /// <summary>
    /// Leaves the UI untouched unless a gift purchase left GameState in Purchasing.
    /// </summary>
    public void showMainMenu()
    {
        if (GameManager.instance.GameState != GameManager.State.Purchasing)
        {
            return;
        }

        GameManager.instance.GameState = GameManager.State.Menu;
        GameManager.instance.UI_MainMenu.SetActive(true);

        GameManager.instance.UI_MainMenu.GetComponent<MainMenuAnim>().startAnim();
    }


}
