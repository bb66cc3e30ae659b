/*
 * Drives a popup bar. Awake hides it and stores the editor colours as the Normal style, and Start
 * can show textToShow at once. The static ShowPopupText finds the bar by name, shows it, sets
 * colours by display type, sets the text and replays its animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupBarScript : MonoBehaviour
{
    public GameObject myGameObject; 
    public Image myBGimage;
    public Text myText;
    public Animator myAnimator;


    public bool showOnStart = true; 
    public string textToShow = "Popup Shown On Start!";


    private Color BGColorNormal = new Color(1, 1, 1, 1);
    private Color TextColorNormal = new Color(0, 0, 0, 1);

    public Color BGColorError = new Color(199.0f / 255.0f, 0, 0, 1); // 199,0,0,255
    public Color TextColorError = new Color(1, 1, 1, 1);  // 255,255,255,255

    public Color BGColorSuccess = new Color(51/ 255.0f, 199 / 255.0f, 54 / 255.0f, 1);
    public Color TextColorSuccess = new Color(0, 0, 0, 1);
    

    public enum DisplayTypes { Normal, Error, Success }




  
    public void Awake()
    {
        myGameObject.SetActive(false);

        // These replace the white and black field defaults, so Normal restores the colours the bar
        // was built with.
        BGColorNormal = myBGimage.color;
        TextColorNormal = myText.color;

    }


    public void Start()
    {
        if (showOnStart == true)
        {
            ShowPopupText(textToShow);  
        }
    }


    public static void ShowPopupText(string passedText, DisplayTypes passedType = DisplayTypes.Normal)
    {
        // GameObject.Find searches by name on each call and returns only an active object named
        // PopUpBar.
        PopupBarScript ThisPopupBarHandler = GameObject.Find("PopUpBar").GetComponent<PopupBarScript>();
        ThisPopupBarHandler.myGameObject.SetActive(true);


        switch (passedType)
        {
            case DisplayTypes.Error:
                ThisPopupBarHandler.myBGimage.color = ThisPopupBarHandler.BGColorError;
                ThisPopupBarHandler.myText.color = ThisPopupBarHandler.TextColorError;
                break;

            case DisplayTypes.Success:
                ThisPopupBarHandler.myBGimage.color = ThisPopupBarHandler.BGColorSuccess;
                ThisPopupBarHandler.myText.color = ThisPopupBarHandler.TextColorSuccess;
                break;

            default:
                ThisPopupBarHandler.myBGimage.color = ThisPopupBarHandler.BGColorNormal;
                ThisPopupBarHandler.myText.color = ThisPopupBarHandler.TextColorNormal;
                break;
        }


        ThisPopupBarHandler.myText.text = passedText;
        // Layer -1 with normalized time 0 restarts the animation from its first frame even while
        // it is already playing.
        ThisPopupBarHandler.myAnimator.Play("PopupFromBottom",-1, 0);



    }


}
