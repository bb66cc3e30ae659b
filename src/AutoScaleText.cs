/*
 * At Start, multiplies the font size of one Text, or of every Text found by
 * GetComponentsInChildren, by the current screen width or height divided by refSize and then by
 * RatioAdjust. It runs once, so a later screen resize is not followed.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoScaleText : MonoBehaviour {

    // This is used for text objects so their size is fixed by height instead of width.

    public Text myself;
    public enum Target { Myself, All_Children }
    public Target TargetText = Target.All_Children;

    public enum Orientation { Screen_Width, Screen_Height }
    public Orientation ScaleWith;
    public float refSize = 1920;
    public float RatioAdjust = 1;
    void Start()
    {
        float defSize = 0;
        float scale;
        
        if (ScaleWith == Orientation.Screen_Height)
        {
            // With a 1080-pixel-high screen, refSize 1920 and RatioAdjust 1, scale is 0.5625, so a
            // size 40 font becomes FloorToInt(22.5) = 22.
            scale = Screen.height / refSize * RatioAdjust;
        }
        else
        {
            scale = Screen.width / refSize * RatioAdjust;
        }

        if (TargetText == Target.Myself)
        {
            defSize = myself.fontSize;
            myself.fontSize = Mathf.FloorToInt(defSize * scale);
        }
        else
        {
            foreach (Text t in GetComponentsInChildren<Text>())
            {
                defSize = t.fontSize;
                t.fontSize = Mathf.FloorToInt(defSize * scale);
            }
        }

    }
}
