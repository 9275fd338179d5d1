/*
 * Runs a bus-selection menu where the player browses buses at indexes 0 to 13, buys locked ones
 * with cash saved in PlayerPrefs, and picks one to drive. currentBus holds the browsed index, only
 * the matching Cars entry is shown, and BusStatus switches between the locked layout (price and
 * Buy button) and the owned layout (Select button). Ownership is stored in PlayerPrefs keys
 * "Bus{n}Status", where 1 means owned, and bus 0 counts as owned without a key. Selecting an owned
 * bus saves "SelectedBus" and, like the back button, swaps the menu and scene objects, re-enables
 * GamePlayHandler and MainMenuScript, and disables this script.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class BusSelectionScriptNew : MonoBehaviour {

    public Text cashText;
    public GameObject BuyButton;
    public GameObject SelectButton, Locked;
    /// <summary>
    /// Indexed by bus number, so it needs an entry for every browsable index; entry 0 is never
    /// displayed because BusStatus skips the price for bus 0.
    /// </summary>
    public int[] busPrices;
    public Text BusPriceText;
    public GameObject BuyDialog, NotEnoughCashDialog,VideoButton;
    public GameObject CarSelectionMenu,MainSelectionMenu;
    public GameObject CarSelectionScene, MainSelectionScene;
    int currentBus;
    public GameObject unlockAll;
    /// <summary>
    /// Indexed the same way as busPrices, so it needs at least 14 entries for the wrap-around
    /// browsing to stay in range.
    /// </summary>
    public GameObject[] Cars;
    int selectedcar;
    /// <summary>
    /// Runs each time the menu is enabled: it refreshes the cash label and always restarts browsing
    /// at bus 0, hiding every other model.
    /// </summary>
    private void OnEnable()
    {
        HideAllBuses();
        cashText.text = " " + PlayerPrefs.GetInt("UserCash");
        selectedcar = PlayerPrefs.GetInt("SelectedBus", 0);
        currentBus = 0;
        Cars[0].SetActive(true);
        BusStatus(0);
    }
	void Start () {
	}
    /// <summary>
    /// Marks buses 1 to 14 as owned, then redraws the current bus so its lock and price vanish at
    /// once, and hides the unlock-all control.
    /// </summary>
    public void UnLockEveryThing()
    {
        
        PlayerPrefs.SetInt("Bus1Status", 1);
        PlayerPrefs.SetInt("Bus2Status", 1);
        PlayerPrefs.SetInt("Bus3Status", 1);
        PlayerPrefs.SetInt("Bus4Status", 1);
        PlayerPrefs.SetInt("Bus5Status", 1);
        PlayerPrefs.SetInt("Bus6Status", 1);
        PlayerPrefs.SetInt("Bus7Status", 1);
        PlayerPrefs.SetInt("Bus8Status", 1);
        PlayerPrefs.SetInt("Bus9Status", 1);
        PlayerPrefs.SetInt("Bus10Status", 1);
        PlayerPrefs.SetInt("Bus11Status", 1);
        PlayerPrefs.SetInt("Bus12Status", 1);
        PlayerPrefs.SetInt("Bus13Status", 1);
        PlayerPrefs.SetInt("Bus14Status", 1);
        BusStatus(currentBus);
        unlockAll.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
        
	}
   /// <summary>
   /// Leaves the menu without saving a choice, swapping in the main menu and scene and handing
   /// control back to GamePlayHandler and MainMenuScript.
   /// </summary>
   public  void BackButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        CarSelectionMenu.SetActive(false);
        MainSelectionMenu.SetActive(true);
        CarSelectionScene.SetActive(false);
        MainSelectionScene.SetActive(true);

        FindObjectOfType<GamePlayHandler>().enabled = true;
        FindObjectOfType<MainMenuScript>().enabled = true;
        FindObjectOfType<BusSelectionScriptNew>().enabled = false;
    }
    /// <summary>
    /// Steps forward with wrap-around: from 13 the index becomes 14 and is reset to 0, so it always
    /// stays within 0 to 13.
    /// </summary>
    public void RightButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        currentBus++;
        if (currentBus == 14)
        {
            currentBus = 0;
        }
        BusStatus(currentBus);
        HideAllBuses();
        Cars[currentBus].SetActive(true);

    }
    /// <summary>
    /// Steps back with wrap-around: from 0 the index becomes -1 and is set to 13.
    /// </summary>
    public  void LeftButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        currentBus--;
        if (currentBus == -1)
        {
            currentBus = 13;
        }
        BusStatus(currentBus);
        HideAllBuses();
        Cars[currentBus].SetActive(true);

    }
    public void HideAllBuses()
    {
        foreach (var car in Cars)
        {
            car.SetActive(false);
        }
    }
    /// <summary>
    /// Bus 0 always gets the owned layout and an empty price without reading PlayerPrefs.
    /// </summary>
    void BusStatus(int busNumber)
    {
        if (busNumber == 0)
        {
           
                Locked.SetActive(false);
                BuyButton.SetActive(false);
                SelectButton.SetActive(true);
            BusPriceText.text = string.Empty;
            return;
        }
        // A missing key reads as 0, so a bus never bought shows as locked; any value other than 0
        // or 1 leaves the buttons as they were.
        int busStatus = PlayerPrefs.GetInt("Bus" + busNumber + "Status");
        if (busStatus == 0)
        {
            Locked.SetActive(true);
            BuyButton.SetActive(true);
            SelectButton.SetActive(false);
            BusPriceText.text = "Price "+busPrices[busNumber];
        }
        else if (busStatus == 1)
        {
            Locked.SetActive(false);
            BuyButton.SetActive(false);
            SelectButton.SetActive(true);
            BusPriceText.text = string.Empty;
        }

    }
    /// <summary>
    /// Opens the buy dialog when saved cash covers the current price, otherwise the not-enough-cash
    /// dialog; either way the lock and Buy button are hidden until OK or No restores them.
    /// </summary>
    public void BuyButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        int usercash = PlayerPrefs.GetInt("UserCash");
        if (usercash >= busPrices[currentBus])
        {
            BuyDialog.SetActive(true);
            HideLockedButtons();
        }
        else
        {
            NotEnoughCashDialog.SetActive(true);
            HideLockedButtons();
        }
            
        
    }
    void HideLockedButtons() {
        BuyButton.SetActive(false);
        Locked.SetActive(false);
    }
    void ShowLockedButtons() {
        BuyButton.SetActive(true);
        Locked.SetActive(true);
    }
    public void OkButtonNotEnoughCash()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        NotEnoughCashDialog.SetActive(false);
        ShowLockedButtons();
    }
	public void NoButtonClickedBuyDialog() {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        BuyDialog.SetActive(false);
        ShowLockedButtons();
    }
	/// <summary>
	/// Confirms a purchase that BuyButtonClicked found affordable: the bus is marked owned and its
	/// price is deducted, e.g. cash 1200 and price 800 save and show 400.
	/// </summary>
	public void YesButtonClickedBuyDialog() {
        
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        BuyDialog.SetActive(false);
        SelectButton.SetActive(true);
        PlayerPrefs.SetInt("Bus" + currentBus+"Status", 1);
       int usercash= PlayerPrefs.GetInt("UserCash");
        usercash -= busPrices[currentBus];
        PlayerPrefs.SetInt("UserCash",usercash);
        cashText.text = ""+usercash;
    }

    public void nextButtonClicked() { }
    /// <summary>
    /// An owned bus, or bus 0, is saved as the selection and the menu closes as in
    /// BackButtonClicked; a locked bus is sent into the purchase flow instead.
    /// </summary>
    public void SelectButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        int busStatus = PlayerPrefs.GetInt("Bus" + currentBus + "Status");
        if (busStatus == 1 || currentBus==0)
        {
            PlayerPrefs.SetInt("SelectedBus", currentBus);
            CarSelectionMenu.SetActive(false);
            MainSelectionMenu.SetActive(true);
            CarSelectionScene.SetActive(false);
            MainSelectionScene.SetActive(true);

            FindObjectOfType<GamePlayHandler>().enabled = true;
            FindObjectOfType<MainMenuScript>().enabled = true;
            FindObjectOfType<BusSelectionScriptNew>().enabled = false;

        }
        else {
            BuyButtonClicked();
        }
    }
    /// <summary>
    /// Only when an ad is ready, 500 cash is credited and shown before the ad plays, e.g. 300
    /// becomes 800; the click sound plays in every case.
    /// </summary>
    public void VideoButtonClicked()
    {
        if (Advertisement.IsReady())
        {
            int cash = PlayerPrefs.GetInt("UserCash");
            cash += 500;
            PlayerPrefs.SetInt("UserCash", cash);
                cashText.text = "" + cash;
            Advertisement.Show();
        }
         GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
    }
}
