/*
 * Edits the game's colour theme at runtime. Each swatch button opens a shared ColorPicker tagged
 * with a slot number from 1 to 8. ColorValueChanged writes the chosen colour back to
 * PlatfromController's levelSystemData and to the matching swatch. OnEnable copies the current
 * theme into the swatches each time the panel opens, and ResetALLTODefault restores every slot
 * from the D-prefixed default fields. Only the home-screen colour also recolours the main camera
 * background immediately.
 */
using UnityEngine;
using UnityEngine.UI;


public class TestingColorPanel : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so the last panel to wake is the one reached through it.
    /// </summary>
    public static TestingColorPanel  _instance;
    void Awake()
    {
        _instance = this;
    }

    public Image bgColorBt;
    public Image ball1ColorBt;
    public Image ball2ColorBt;
    public Image level1BlockColor;
    public Image level2BlockColor;
    public Image level3BlockColor;
    public Image level4BlockColor;
    public Image scoreText;
    public GameObject colorPickUPObject;
    public Transform pickerBg;

    /// <summary>
    /// Runs on every enable, so the swatches show changes made to levelSystemData while the panel
    /// was closed.
    /// </summary>
    private void OnEnable()
    {
        bgColorBt.color = PlatfromController._instance.levelSystemData.homeScreenColor;
        ball1ColorBt.color = PlatfromController._instance.levelSystemData.ball1Color;
        ball2ColorBt.color = PlatfromController._instance.levelSystemData.ball2Color;
        level1BlockColor.color = PlatfromController._instance.levelSystemData.wall0.wallColor;
        level2BlockColor.color = PlatfromController._instance.levelSystemData.wallSmall.wallColor;
        level3BlockColor.color = PlatfromController._instance.levelSystemData.wallMedium.wallColor;
        level4BlockColor.color = PlatfromController._instance.levelSystemData.wallLarge.wallColor;
        scoreText.color = PlatfromController._instance.levelSystemData.scoreTextColor;







    }

    /// <summary>
    /// Maps the slot number to a theme field and its swatch: 1 the home screen, 2 and 3 the two
    /// balls, 4 to 7 wall0, wallSmall, wallMedium and wallLarge, and 8 the score text. Any other
    /// number changes nothing.
    /// </summary>
    public void ColorValueChanged(Color currentColor,int currentSelected)
    {

        if (currentSelected == 1)
        {
            PlatfromController._instance.levelSystemData.homeScreenColor = currentColor;
            // The background is the only part of the theme this method applies directly;
            // Camera.main is looked up on each call.
            Camera.main.backgroundColor = currentColor;
            bgColorBt.color = currentColor;
        }
        else if (currentSelected == 2)
        {
            PlatfromController._instance.levelSystemData.ball1Color = currentColor;
            ball1ColorBt.color = currentColor;
        }
        else if (currentSelected == 3)
        {
            PlatfromController._instance.levelSystemData.ball2Color = currentColor;
            ball2ColorBt.color = currentColor;
        }
        else if (currentSelected == 4)
        {
            PlatfromController._instance.levelSystemData.wall0.wallColor = currentColor;
            level1BlockColor.color = currentColor;
        }
        else if (currentSelected == 5)
        {
            PlatfromController._instance.levelSystemData.wallSmall.wallColor = currentColor;
            level2BlockColor.color = currentColor;
        }
        else if (currentSelected == 6)
        {
            PlatfromController._instance.levelSystemData.wallMedium.wallColor = currentColor;
            level3BlockColor.color = currentColor;
        }
        else if (currentSelected == 7)
        {
            PlatfromController._instance.levelSystemData.wallLarge.wallColor = currentColor;
            level4BlockColor.color = currentColor;
        }
        else if (currentSelected == 8)
        {
            PlatfromController._instance.levelSystemData.scoreTextColor = currentColor;
            scoreText.color = currentColor;
        }

    }

    /// <summary>
    /// Each OnSelect method shows the picker and its backdrop, tags the picker with its slot number
    /// and seeds it with the swatch's current colour. The number must match the slot
    /// ColorValueChanged uses for that swatch.
    /// </summary>
    public void OnSelectbgColorBtColor() {
    

        pickerBg.gameObject.SetActive(true);
        colorPickUPObject.SetActive(true);
        colorPickUPObject.GetComponent<ColorPicker>().currentSelectedColorNumber = 1;
        colorPickUPObject.GetComponent<ColorPicker>().CurrentColor = bgColorBt.color;
    }
    public void OnSelectBall1Color()
    {

        pickerBg.gameObject.SetActive(true);
        colorPickUPObject.SetActive(true);
        colorPickUPObject.GetComponent<ColorPicker>().currentSelectedColorNumber = 2;
        colorPickUPObject.GetComponent<ColorPicker>().CurrentColor = ball1ColorBt.color;
    }
    public void OnSelectball2ColorBtColor()
    {

        pickerBg.gameObject.SetActive(true);
        colorPickUPObject.SetActive(true);
        colorPickUPObject.GetComponent<ColorPicker>().currentSelectedColorNumber = 3;
        colorPickUPObject.GetComponent<ColorPicker>().CurrentColor = ball2ColorBt.color;
    }
    public void OnSelectlevel1BlockColorColor()
    {

        pickerBg.gameObject.SetActive(true);
        colorPickUPObject.SetActive(true);
        colorPickUPObject.GetComponent<ColorPicker>().currentSelectedColorNumber = 4;
        colorPickUPObject.GetComponent<ColorPicker>().CurrentColor = level1BlockColor.color;
    }
    public void OnSelectlevel2BlockColorColor()
    {

        pickerBg.gameObject.SetActive(true);

        colorPickUPObject.SetActive(true);
        colorPickUPObject.GetComponent<ColorPicker>().currentSelectedColorNumber = 5;
        colorPickUPObject.GetComponent<ColorPicker>().CurrentColor = level2BlockColor.color;
    }
    public void OnSelectlevel3BlockColorColor()
    {

        pickerBg.gameObject.SetActive(true);
        colorPickUPObject.SetActive(true);
        colorPickUPObject.GetComponent<ColorPicker>().currentSelectedColorNumber = 6;
        colorPickUPObject.GetComponent<ColorPicker>().CurrentColor = level3BlockColor.color;
    }
    public void OnSelectlevel4BlockColorColor()
    {

        pickerBg.gameObject.SetActive(true);
        colorPickUPObject.SetActive(true);
        colorPickUPObject.GetComponent<ColorPicker>().currentSelectedColorNumber = 7;
        colorPickUPObject.GetComponent<ColorPicker>().CurrentColor = level4BlockColor.color;
    }
    public void OnSelectScoreTextColorColor()
    {

        pickerBg.gameObject.SetActive(true);
        colorPickUPObject.SetActive(true);
        colorPickUPObject.GetComponent<ColorPicker>().currentSelectedColorNumber = 8;
        colorPickUPObject.GetComponent<ColorPicker>().CurrentColor = scoreText.color;
    }

    /// <summary>
    /// Hides both the picker and its backdrop; colours already chosen stay applied.
    /// </summary>
    public void SetPickerFalse()
    {
        pickerBg.gameObject.SetActive(false);
        colorPickUPObject.SetActive(false);
    }
    /// <summary>
    /// Copies each default into its theme field; the wallLarge slot takes DwallHard.
    /// </summary>
    public void ResetALLTODefault()
    {
        PlatfromController._instance.levelSystemData.homeScreenColor = PlatfromController._instance.levelSystemData.DhomeScreenColor;
        PlatfromController._instance.levelSystemData.ball1Color = PlatfromController._instance.levelSystemData.Dball1Color;
        PlatfromController._instance.levelSystemData.ball2Color = PlatfromController._instance.levelSystemData.Dball2Color;
        PlatfromController._instance.levelSystemData.wall0.wallColor = PlatfromController._instance.levelSystemData.DwallZero;
        PlatfromController._instance.levelSystemData.wallSmall.wallColor = PlatfromController._instance.levelSystemData.DwallSmall;
        PlatfromController._instance.levelSystemData.wallMedium.wallColor = PlatfromController._instance.levelSystemData.DwallMedium;
        PlatfromController._instance.levelSystemData.wallLarge.wallColor = PlatfromController._instance.levelSystemData.DwallHard;
        PlatfromController._instance.levelSystemData.scoreTextColor = PlatfromController._instance.levelSystemData.DscoreTextColor;

        // The swatches are reread from levelSystemData after the copy, so they show exactly what
        // the theme now holds.
        bgColorBt.color = PlatfromController._instance.levelSystemData.homeScreenColor;
        ball1ColorBt.color = PlatfromController._instance.levelSystemData.ball1Color;
        ball2ColorBt.color = PlatfromController._instance.levelSystemData.ball2Color;
        level1BlockColor.color = PlatfromController._instance.levelSystemData.wall0.wallColor;
        level2BlockColor.color = PlatfromController._instance.levelSystemData.wallSmall.wallColor;
        level3BlockColor.color = PlatfromController._instance.levelSystemData.wallMedium.wallColor;
        level4BlockColor.color = PlatfromController._instance.levelSystemData.wallLarge.wallColor;
        scoreText.color = PlatfromController._instance.levelSystemData.scoreTextColor;
        // The camera background is reset as well, matching the home-screen colour.
        Camera.main.backgroundColor = PlatfromController._instance.levelSystemData.homeScreenColor;
    }
}
