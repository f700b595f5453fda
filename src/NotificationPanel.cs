/*
 * Shows a newly unlocked tank skin in a popup and lets the player equip it or dismiss it. OnEnable
 * takes the first pending unlock from ShopController, shows its sprite and clears the pending
 * lists. SelectSkin writes the choice to PlayerPrefs and updates UIManager's player sprite. Both
 * paths close through SetDeactiveObject's animated exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationPanel : MonoBehaviour
{
    public static NotificationPanel _instance;
    public Image skinImage;
    public Transform shineImage;
    public float rotateSpeed;
    /// <summary>
    /// currentSkinNumber is -1 when the panel opened with no skin unlock pending; SelectSkin then
    /// only closes the panel.
    /// </summary>
    int currentParentTank;
    int currentSkinNumber;
    void Start()
    {
        _instance = this;		
    }

    void OnEnable()
    {
        _instance = this;
        // Default sprite, kept when no unlock is pending.
        skinImage.sprite = PlatfromController._instance.ShopData.numberOfTank[8].tankSkin;
        currentSkinNumber = -1;

        // Only the first pending unlock is shown. Clearing both lists drops any others and keeps
        // the same one from showing again on the next enable.
        if (ShopController._instance && ShopController._instance.newBoxSkinUnlockedParent.Count > 0)
        {
            currentParentTank = ShopController._instance.newBoxSkinUnlockedParent[0];
            currentSkinNumber = ShopController._instance.newBoxSkinUnlockedChild[0];
            skinImage.sprite = PlatfromController._instance.ShopData.numberOfTank[currentParentTank].tankNewSkins[currentSkinNumber].tankSkin;
            ShopController._instance.newBoxSkinUnlockedParent.Clear();
            ShopController._instance.newBoxSkinUnlockedChild.Clear();
        }
        UIManager._instance.HideCrosspromo();

    }

    public void SelectSkin()
    {
        if (currentSkinNumber < 0)
        {
            SetDeactiveObject();
            return;
        }
        PlayerPrefs.SetInt("SelectCurrentTank", currentParentTank);
        // The key is the two numbers joined as text; for example, tank 3 and skin 12 give "312".
        PlayerPrefs.SetString("SelectCurrentTankNewSkin", currentParentTank.ToString()+currentSkinNumber.ToString());
        PlayerPrefs.SetInt("CurrentTankSkin", currentSkinNumber);
        PlayerPrefs.SetInt("newSkinSelect", 1);
        // Since newSkinSelect was just stored as 1, the else branch runs and the player sprite
        // becomes the chosen new skin.
        if (PlayerPrefs.GetInt("newSkinSelect") == 0)
        {
            UIManager._instance.playerSprite.sprite = PlatfromController._instance.ShopData.numberOfTank[PlayerPrefs.GetInt("SelectCurrentTank")].tankSkin;
        }
        else
        {

            UIManager._instance.playerSprite.sprite = PlatfromController._instance.ShopData.numberOfTank[PlayerPrefs.GetInt("SelectCurrentTank")].tankNewSkins[PlayerPrefs.GetInt("CurrentTankSkin")].tankSkin;

        }
        PlayerPrefs.SetInt("SelectCurrentTank" + currentParentTank , currentParentTank);

        SetDeactiveObject();
    }

    public void FasleObject()
    {
        transform.parent.parent.gameObject.SetActive(false);
        UIManager._instance.ShowHomeScreenCrosspromo();
    }
    public void SetDeactiveObject()
    {
        // Skips starting a second exit while one is pending or while UIManager is running OnThis.
        // The 0.34 s delay lets the "Out" animation play before the grandparent object is hidden.
        if (!IsInvoking("FasleObject") && !UIManager._instance.IsInvoking("OnThis"))
        {
            transform.parent.parent.GetComponent<Animator>().Play("Out");
            UIManager._instance.ShowHomeScreenCrosspromo();
            Invoke("FasleObject", 0.34f);
        }

        // Runs on every call, even when the exit is skipped.
        UIManager._instance.CheckShopnotification();
    }
    void Update()
    {
        // Spins the shine about z at 100 × rotateSpeed degrees per second, independent of frame
        // rate.
        shineImage.transform.Rotate(new Vector3(0, 0, 100) * Time.deltaTime * rotateSpeed);
    }

}
