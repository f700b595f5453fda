/*
 * Holds scene references for the tutorial's arrows, fade screen, hand, texts and checkmark,
 * reached through a static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    public static TutorialManager _instance;
    private void Awake()
    {
        _instance = this;
    }
    public Transform rightArrow;
    public Transform leftArrow;
    public Transform fadeScreen;
    public Transform hand;
    public Transform completext;
    public Text tutorialtext;
    public Image checkMarkImage;
   
}
