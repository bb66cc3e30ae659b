// Does the host's part that Unity plays: lays out the app's one scene as the Unity project holds it, starts it,
// then types each argument into the URL field and presses Generate (--donate presses Donate).
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public record AppScene(MainScript GameManager, AutoScaleText Scaler, VersionInfoScript Version, PopupBarScript Popup, QRscript QR)
{
    // The scene with its fields set as the Inspector sets them; AppScene.Load(...) then Host.StartScene() starts it.
    public static AppScene Load(string persistentDataPath)
    {
        Host.NewScene("QR Generator", "1.0", persistentDataPath, 1080, 1920);
        var main = new GameObject("GameManager").AddComponent<MainScript>();

        var canvas = new GameObject("Canvas");
        var scaler = canvas.AddComponent<AutoScaleText>();
        scaler.TargetText = AutoScaleText.Target.All_Children;
        scaler.ScaleWith = AutoScaleText.Orientation.Screen_Height;

        var version = Child(canvas, "VersionInfo").AddComponent<VersionInfoScript>();
        version.VersionInfo = AddText(Child(version.gameObject, "VersionText"), 24);

        var popupObject = Child(canvas, "PopUpBar");
        var popup = popupObject.AddComponent<PopupBarScript>();
        var bar = Child(popupObject, "Bar");
        popup.myGameObject = bar;
        popup.myBGimage = bar.AddComponent<Image>();
        popup.myBGimage.color = new Color(1, 1, 1);
        popup.myText = AddText(bar, 40);
        popup.myAnimator = bar.AddComponent<Animator>();

        var panel = Child(canvas, "QRPanel");
        var qr = panel.AddComponent<QRscript>();
        qr.URLinputField = Child(panel, "URLInputField").AddComponent<InputField>();
        qr.QRimage = Child(panel, "QRImage").AddComponent<Image>();
        qr.DisplayText = AddText(Child(panel, "DisplayText"), 32);
        return new AppScene(main, scaler, version, popup, qr);
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static Text AddText(GameObject owner, int fontSize)
    {
        var text = owner.AddComponent<Text>();
        text.fontSize = fontSize;
        text.color = new Color(0, 0, 0);
        return text;
    }

    // What a person sees: the labels, the popup bar and its style, the QR image, and the files saved.
    public void Print()
    {
        var style = !Popup.myGameObject.activeSelf ? "hidden"
            : Popup.myBGimage.color == Popup.BGColorError ? "error"
            : Popup.myBGimage.color == Popup.BGColorSuccess ? "success" : "normal";
        Console.WriteLine($"Version label: {Version.VersionInfo.text}");
        Console.WriteLine($"Popup bar ({style}): {Popup.myText.text}");
        Console.WriteLine($"Display text: {QR.DisplayText.text}");
        var texture = QR.QRimage.sprite?.texture;
        Console.WriteLine("QR image: " + (texture == null ? "none" : $"{texture.width}x{texture.height}"));
        if (Directory.Exists(Application.persistentDataPath))
            foreach (var file in Directory.GetFiles(Application.persistentDataPath, "*.png", SearchOption.AllDirectories))
                Console.WriteLine("Saved: " + file);
        Console.WriteLine();
    }

    static void Main(string[] args)
    {
        var scene = Load(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "QR Generator"));
        Host.StartScene();
        scene.Print();
        foreach (var arg in args)
        {
            Console.WriteLine($"> {(arg == "--donate" ? "Donate" : $"Generate \"{arg}\"")}");
            try
            {
                if (arg == "--donate")
                    scene.QR.Donate();
                else
                {
                    scene.QR.URLinputField.text = arg;
                    scene.QR.GenerateQRfromButton();
                }
            }
            catch (Exception e)
            {
                // As Unity's event system does, the handler's exception is written out and the app goes on.
                Console.WriteLine($"{e.GetType().Name}: {e.Message}");
            }
            scene.Print();
        }
    }
}
