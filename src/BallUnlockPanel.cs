/*
 * Popup shown for mission-unlocked skins: SetNow plays its "IN" animation, and ONClickOnit plays
 * "Out" and then, through a coroutine, deactivates the panel that UIManager holds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BallUnlockPanel : MonoBehaviour {

    public Button purchasebttn;
    public Image _sprite,orImage;
    public Text description;
    public int number;
    public Text currentprogress, totalGems;
    public Slider silder;

    public void SetNow()
    {
        this.gameObject.GetComponent<Animator>().Play("IN");
    }

    public void ONClickOnit()
    {

        this.gameObject.GetComponent<Animator>().Play("Out");
        StartCoroutine(SetActiveFasle());

    }

    IEnumerator SetActiveFasle()
    {

        // A zero-second wait still defers the deactivation until the coroutine resumes.
        yield return new WaitForSeconds(0f);
        UIManager._instance.ballUnlockPanel.SetActive(false);
    }

}
