/*
 * Runs a scripted game session through TestGame and checks the visual effects: the colour-test
 * panel and its picker, the tank border's power-up and shield colours, camera shake,
 * self-destroying particles, the 3D cohort's camera and falling marks, the title gradient,
 * screen-fitted sprites and rising popups. Each test builds its own TestGame inside a using block.
 * It then alternates Do steps (presses and waits in game time) with asserts on live scene objects,
 * which it reaches through the game's static instances.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectsTests
{
    /// <summary>
    /// This is evaluated on every access, so it always reads the level data of whichever game the
    /// current test set up.
    /// </summary>
    static LevelSystemData Data { get { return PlatfromController._instance.levelSystemData; } }

    [Fact]
    public void ColourPanelSendsThePickedColourToItsSlotAndResetRestoresTheDefaults()
    {
        using var g = new TestGame();
        TestingColorPanel panel = TestingColorPanel._instance;
        // The defaults are captured before any press so the reset at the end can be compared with
        // them. Red and green are the colours the two picker hex arguments below produce.
        Color background = Data.homeScreenColor, score = Data.scoreTextColor, red = new Color(1, 0, 0), green = new Color(0, 1, 0);
        g.Do("press TestingColorPanel.OnSelectbgColorBtColor");
        ColorPicker picker = panel.colorPickUPObject.GetComponent<ColorPicker>();
        // Opening the background slot shows the picker and its backing, marks slot 1 as the one
        // being edited, and starts the picker at that slot's current colour.
        Assert.True(picker.gameObject.activeSelf && panel.pickerBg.gameObject.activeSelf && picker.currentSelectedColorNumber == 1);
        Assert.Equal(background, picker.CurrentColor);

        g.Do("press ColorPicker.PickColor #FF0000");
        // A single pick updates the saved data, the slot's swatch and the camera background
        // together.
        Assert.True(Data.homeScreenColor == red && panel.bgColorBt.color == red && Camera.main.backgroundColor == red);

        g.Do("press TestingColorPanel.OnSelectScoreTextColorColor", "press ColorPicker.PickColor #00FF00");
        // Picking for the score-text slot must not leak into the background slot chosen earlier,
        // so the background is checked to still be red.
        Assert.True(Data.scoreTextColor == green && panel.scoreText.color == green && Data.homeScreenColor == red && Camera.main.backgroundColor == red);

        g.Do("press TestingColorPanel.SetPickerFalse");
        Assert.False(picker.gameObject.activeSelf || panel.pickerBg.gameObject.activeSelf);
        g.Do("press TestingColorPanel.ResetALLTODefault");
        Assert.True(Data.homeScreenColor == background && Camera.main.backgroundColor == background && panel.bgColorBt.color == background);
        Assert.True(Data.scoreTextColor == score && panel.scoreText.color == score);
    }

    [Fact]
    public void PowerUpColoursTheTankBorderBlinksAndThenRemovesItsBonus()
    {
        using var g = new TestGame();
        g.Do("press UIManager.OnHomeScreen", "wait 1");
        TankColourController colours = TankColourController._instance;
        float power = PlatfromController._instance.currentPower;
        // The power pick-up is spawned right on the first tank, so it is collected within the next
        // step without steering.
        Object.Instantiate(PlatfromController._instance.powerPowerUp, PlatfromController.playersList[0].transform.position, Quaternion.identity);
        g.Do("wait 0.1");
        Assert.Equal(colours.afterBallPowerCollect, colours.tankBorder.color);
        // Collecting adds 1.3 times the base power. For example, a base of 10 raises the current
        // power by 13. The comparison is to three decimals to absorb float rounding.
        Assert.Equal(power + PlatfromController._instance.startBallPower * 1.3f, PlatfromController._instance.currentPower, 3);
        g.Do("wait 5");
        // Five seconds in, the border still shows the steady power-up colour, so blinking only
        // starts near the end of the effect.
        Assert.Equal(colours.afterBallPowerCollect, colours.tankBorder.color);

        bool off = false, on = false;
        // Twelve 0.1 s samples must catch the border both fully transparent and in the power-up
        // colour at least once.
        for (int i = 0; i < 12; i++)
        {
            g.Do("wait 0.1");
            off |= colours.tankBorder.color.a == 0;
            on |= colours.tankBorder.color == colours.afterBallPowerCollect;
        }
        Assert.True(off && on);
        g.Do("wait 3");
        Assert.Equal(0f, colours.tankBorder.color.a);
        // Once the effect is over, the bonus is removed exactly, returning power to the value read
        // before pickup.
        Assert.Equal(power, PlatfromController._instance.currentPower, 3);

        // The shield blinks after a power-up effect has ended, and its end cuts no power-up short.
        g.Do("press TankColourController.ShowSheildEffect");
        on = false;
        for (int i = 0; i < 12; i++)
        {
            g.Do("wait 0.1");
            on |= colours.tankBorder.color == colours.afterMutipleBallCollect;
        }
        Assert.True(on);
        Object.Instantiate(PlatfromController._instance.powerPowerUp, PlatfromController.playersList[0].transform.position, Quaternion.identity);
        // The power-up is collected first and the shield starts 0.1 s later. After 5.8 s the
        // power-up timer is still above 1, so its bonus must still be counted.
        g.Do("wait 0.1", "press TankColourController.ShowSheildEffect", "wait 5.8");
        Assert.True(TankController._instance.timeforPowerBalls > 1);
        Assert.Equal(power + PlatfromController._instance.startBallPower * 1.3f, PlatfromController._instance.currentPower, 3);
    }

    [Fact]
    public void DeathShakesTheCameraAndEffectsDestroyThemselvesWithoutThreeDMarks()
    {
        using var g = new TestGame();
        g.Do("press UIManager.OnHomeScreen", "wait 3");
        // Three seconds into a run, some DestroyParticle effects exist. They are kept so their
        // self-destruction can be checked.
        DestroyParticle[] effects = Object.FindObjectsOfType<DestroyParticle>();
        Assert.NotEmpty(effects);
        g.Do("wait 1.1");
        // Unity's overloaded == makes a destroyed object compare equal to null, which is how each
        // effect is seen to be gone after 1.1 s.
        Assert.All(effects, e => Assert.True(e == null));

        Vector3 still = Camera.main.transform.position;
        // Stopping immediately after starting leaves the camera exactly where it was.
        g.Do("press CameraShake.DoShake", "press CameraShake.StopShake");
        Assert.True(Camera.main.transform.position == still);
        g.Do("press CameraShake.DoShake");
        Assert.False(Camera.main.transform.position == still);
        g.Do("wait 1");
        // Polls in 0.1 s steps, for up to 90 s, until every tank is gone.
        for (int i = 0; i < 900 && PlatfromController.playersList.Count > 0; i++) g.Do("wait 0.1");
        Assert.Empty(PlatfromController.playersList);
        // The death shakes the camera, and one second later it is back at rest. Outside the 3D
        // cohort no traces or splatters are ever left.
        Assert.False(Camera.main.transform.position == still);
        g.Do("wait 1");
        Assert.True(Camera.main.transform.position == still);
        Assert.Empty(Object.FindObjectsOfType<Traces>());
        Assert.Empty(Object.FindObjectsOfType<Splatter>());
    }

    [Fact]
    public void ThreeDCohortSetsUpTheCameraAndLeavesTracesAndSplatsThatFallWithTheBlocks()
    {
        // The 3D cohort moves the camera to its 3D position and rotation and uses the 3D tank
        // height. It also swaps the character for the 3D model and plane.
        using var g = new TestGame("3D");
        CameraShake shake = CameraShake.instance;
        Assert.True(shake.camera3DPosition == Camera.main.transform.position && shake.tankYPos == shake.tankYpos3D);
        // Compares only where each rotation sends the up vector, so this checks the camera's tilt
        // rather than the full rotation.
        Assert.True(Quaternion.Euler(shake.camera3DRoatation) * Vector3.up == Camera.main.transform.rotation * Vector3.up);
        Assert.True(!shake.character.gameObject.activeSelf && shake.threeModelD.gameObject.activeSelf && shake.threeDPlane.gameObject.activeSelf);
        g.Do("press UIManager.OnHomeScreen", "wait 3");
        Traces trace = Object.FindObjectsOfType<Traces>().First();
        Splatter splat = Object.FindObjectsOfType<Splatter>().First();
        Assert.Contains(splat.GetComponent<SpriteRenderer>().sprite, splat.sprites);
        float traceY = trace.transform.position.y, splatY = splat.transform.position.y;
        // Half a second later both marks are lower, because they move down with the falling
        // blocks.
        g.Do("wait 0.5");
        Assert.True(trace.transform.position.y < traceY);
        Assert.True(splat.transform.position.y < splatY);
    }

    [Fact]
    public void TitleGradientBackgroundsScaledToTheScreenAndPopupsRiseThenGo()
    {
        using var g = new TestGame();
        // The title is the canvas Text that carries the Gradient effect. global:: selects the
        // game's own Gradient type, not UnityEngine.Gradient.
        Text title = g.scene.canvas.GetComponentsInChildren<Text>().First(t => t.GetComponent<global::Gradient>());
        Assert.Equal(4, title.vertices.Count);
        // Vertices above y 0 get red 255 and those below get 0.
        Assert.All(title.vertices, v => Assert.Equal(v.position.y > 0 ? 255 : 0, v.color.r));

        // The orthographic view is 2 × orthographicSize tall, and that height times the aspect
        // ratio wide. For example, size 5 on a 1080×1920 screen gives 10 by 5.625.
        float height = Camera.main.orthographicSize * 2, width = height / Screen.height * Screen.width;
        Assert.True(new Vector3(width, height, 1) == Object.FindObjectsOfType<SpriteResizeScript>()[0].transform.localScale);
        // The stretched sprite takes a third of that width and a sixth of the height.
        Assert.True(new Vector3(width / 3, height / 6, 1) == Object.FindObjectsOfType<AutoStrectSprite>()[0].transform.localScale);

        GameObject popup = Object.Instantiate(PlatfromController._instance.Perfecttext, new Vector3(0f, 0.5f, 0), Quaternion.identity);
        CoinParticleManager rising = popup.GetComponent<CoinParticleManager>();
        g.Do("wait 0.1");
        // The popup's number stays hidden for a short delay and shows by 0.3 s.
        Assert.False(rising.numberText.gameObject.activeSelf);
        g.Do("wait 0.2");
        Assert.True(rising.numberText.gameObject.activeSelf);
        // By then it has risen moveSpeed × 0.3, checked to one decimal. For example, a speed of 2
        // puts it at 1.1.
        Assert.Equal(0.5f + rising.moveSpeed * 0.3f, popup.transform.position.y, 1);
        g.Do("wait 1.3");
        // By 1.6 s after spawning, the popup has destroyed itself.
        Assert.True(popup == null);
    }
}
