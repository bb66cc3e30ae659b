/*
 * Lays out the example's scene for each test, drives it by setting fields and calling handlers as
 * a user's presses would, then checks the results on screen and on disk. QR images are checked by
 * decoding the saved PNG back into text, not by comparing pixels. Tests that need Awake and Start
 * call Host.StartScene themselves; the rest change fields first or skip starting.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using StbImageSharp;
using UnityEngine;
using Xunit;
using ZXing;

// Each test lays out the example's scene afresh, with its own temporary persistentDataPath.
public class AppTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test writes to its own empty folder.
    /// </summary>
    readonly string dataFolder = Directory.CreateTempSubdirectory().FullName;
    readonly AppScene scene;

    /// <summary>
    /// Load resets the scene list and the Application and Screen settings, so a flag set by an
    /// earlier test, such as MobilePlatform, does not carry over.
    /// </summary>
    public AppTests() => scene = AppScene.Load(dataFolder);

    /// <summary>
    /// Deleting recursively also removes the GeneratedQR and Gallery subfolders a test left behind.
    /// </summary>
    public void Dispose() => Directory.Delete(dataFolder, true);

    // Types the text and presses Generate; the folder-open step at its end throws on this machine, and nothing else may.
    void Generate(string text)
    {
        scene.QR.URLinputField.text = text;
        // Assert.Throws needs this exact type, so any other exception, including a subclass, fails
        // the test.
        Assert.Throws<Win32Exception>(scene.QR.GenerateQRfromButton);
    }

    /// <summary>
    /// Decodes the PNG into 4 bytes per pixel, top row first, the layout Decode expects.
    /// </summary>
    static byte[] Rgba(byte[] png) => ImageResult.FromMemory(png, ColorComponents.RedGreenBlueAlpha).Data;

    (Color, Color) PopupColours() => (scene.Popup.myBGimage.color, scene.Popup.myText.color);

    /// <summary>
    /// Assumes a 256x256 image; when no code is found the result is null, and the equality check
    /// then fails.
    /// </summary>
    static string Decode(byte[] rgba) => new BarcodeReaderGeneric().Decode(rgba, 256, 256, RGBLuminanceSource.BitmapFormat.RGBA32)?.Text;

    [Fact]
    public void Generate_SavesAQRCodeOfTheText_AndShowsIt()
    {
        Host.StartScene();
        Generate("hello QR");
        // The file name keeps only letters and digits, so "hello QR" becomes "helloQR".
        var png = File.ReadAllBytes(Path.Combine(dataFolder, "GeneratedQR", "QR_helloQR.png"));
        Assert.Equal("hello QR", Decode(Rgba(png)));
        Assert.Equal("hello QR", scene.QR.DisplayText.text);
        // The shown sprite must wrap the very texture the script kept, not a copy.
        Assert.Same(scene.QR.QRTexture, scene.QR.QRimage.sprite.texture);
        Assert.Equal(png, File.ReadAllBytes(Path.Combine(dataFolder, "Gallery", "HGQRcodes", "QR_helloQR.png")));
        // A phone opens no folder, so the press ends in the success popup.
        Host.MobilePlatform = true;
        // Called without Assert.Throws, because on a phone no exception is expected.
        scene.QR.GenerateQRfromButton();
        Assert.Equal("QR Code saved!", scene.Popup.myText.text);
    }

    [Fact]
    public void Generate_WithAnEmptyField_ShowsTheErrorAndSavesNothing()
    {
        Host.StartScene();
        scene.QR.DisplayText.text = "earlier";
        // The helper is skipped because an empty field must stop before the step that throws.
        scene.QR.GenerateQRfromButton();
        Assert.Equal("ERROR: Please enter some text!", scene.Popup.myText.text);
        Assert.Equal((scene.Popup.BGColorError, scene.Popup.TextColorError), PopupColours());
        Assert.Equal("", scene.QR.DisplayText.text);
        Assert.Empty(Directory.GetFiles(dataFolder, "*", SearchOption.AllDirectories));
    }

    [Fact]
    public void SavedFileName_DropsSchemeAndWww_AndAllButAsciiLettersAndDigits()
    {
        Host.StartScene();
        Generate("https://www.a-b.org/x?y=1");
        Assert.Equal(["QR_aborgxy1.png"], Directory.GetFiles(Path.Combine(dataFolder, "GeneratedQR")).Select(Path.GetFileName));
    }

    [Fact]
    public void GenerateQR_PaintsDarkModulesInQRcolor_AndTheRestInBGcolor()
    {
        scene.QR.QRcolor = new Color(0.5f, 0, 0);
        scene.QR.BGcolor = new Color(1, 1, 0.5f);
        // The decoded bytes are grouped in fours, one Color32 per pixel.
        var pixels = Rgba(scene.QR.GenerateQR("colours").EncodeToPNG()).Chunk(4).Select(p => new Color32(p[0], p[1], p[2], p[3])).ToList();
        Color32 dark = scene.QR.QRcolor, light = scene.QR.BGcolor;
        // The conversion to Color32 rounds, so 0.5 gives 0.5 × 255 = 127.5, which rounds to the
        // even 128: dark is (128, 0, 0, 255).
        Assert.DoesNotContain(pixels, p => p != dark && p != light);
        // Painted back in black and white, the modules must still read as the text.
        Assert.Equal("colours", Decode(pixels.SelectMany(p => p == dark ? new byte[] { 0, 0, 0, 255 } : new byte[] { 255, 255, 255, 255 }).ToArray()));
    }

    [Fact]
    public void PopupBar_ShowsItsTextOnStart_InTheInspectorsColours()
    {
        // The colour is set before Start, so Start must leave this Inspector value in place.
        var inspectorBG = scene.Popup.myBGimage.color = new Color(0.2f, 0.3f, 0.4f);
        Host.StartScene();
        Assert.True(scene.Popup.myGameObject.activeSelf);
        Assert.Equal("Popup Shown On Start!", scene.Popup.myText.text);
        Assert.Equal(inspectorBG, scene.Popup.myBGimage.color);
    }

    [Fact]
    public void PopupBar_IsHiddenFromAwake_AndShowsEachStyle()
    {
        // The tuple keeps the assigned background and the black text colour AddText gave, to
        // compare against the plain style later.
        var inspectorColours = (scene.Popup.myBGimage.color = new Color(0.2f, 0.3f, 0.4f), scene.Popup.myText.color);
        scene.Popup.showOnStart = false;
        Host.StartScene();
        Assert.False(scene.Popup.myGameObject.activeSelf);
        // A null state means Play was never called while the bar was hidden.
        Assert.Null(scene.Popup.myAnimator.state);

        PopupBarScript.ShowPopupText("bad", PopupBarScript.DisplayTypes.Error);
        Assert.True(scene.Popup.myGameObject.activeSelf);
        Assert.Equal("PopupFromBottom", scene.Popup.myAnimator.state);
        Assert.Equal((scene.Popup.BGColorError, scene.Popup.TextColorError), PopupColours());
        PopupBarScript.ShowPopupText("good", PopupBarScript.DisplayTypes.Success);
        Assert.Equal((scene.Popup.BGColorSuccess, scene.Popup.TextColorSuccess), PopupColours());
        PopupBarScript.ShowPopupText("plain");
        Assert.Equal(inspectorColours, PopupColours());
        Assert.Equal("plain", scene.Popup.myText.text);
    }

    [Fact]
    public void VersionLabel_ShowsCopyrightProductAndVersion()
    {
        Host.StartScene();
        Assert.Equal("Copyright © 2021 example-studio.example | QR Generator | Version 1.0", scene.Version.VersionInfo.text);
    }

    [Fact]
    public void AutoScaleText_AllChildren_ScalesActiveTextsByTheChosenSide_RoundingDown()
    {
        scene.Scaler.ScaleWith = AutoScaleText.Orientation.Screen_Width;
        scene.Scaler.refSize = 2160; // the screen is 1080 wide: scale 0.5
        // 15 × 0.5 = 7.5, rounded down to 7.
        scene.Version.VersionInfo.fontSize = scene.Popup.myText.fontSize = 15;
        // StartScene runs each phase in the order objects were created, and the Canvas comes
        // before PopUpBar.
        Host.StartScene();
        Assert.Equal(7, scene.Version.VersionInfo.fontSize);
        Assert.Equal(15, scene.Popup.myText.fontSize); // its bar is inactive from Awake on
    }

    [Fact]
    public void AutoScaleText_Myself_ScalesOnlyItsOwnText()
    {
        scene.Scaler.TargetText = AutoScaleText.Target.Myself;
        scene.Scaler.myself = scene.QR.DisplayText;
        scene.Scaler.refSize = 2160; // the screen is 1920 high: scale 8/9
        // 15 × 1920 / 2160 = 13.33, rounded down to 13.
        scene.QR.DisplayText.fontSize = scene.Version.VersionInfo.fontSize = 15;
        Host.StartScene();
        Assert.Equal(13, scene.QR.DisplayText.fontSize);
        Assert.Equal(15, scene.Version.VersionInfo.fontSize);
    }

    [Fact]
    public void AutoTidy_RemovesItsObjectAfterItsDelay()
    {
        var baby = new GameObject("Baby");
        baby.transform.SetParent(scene.QR.gameObject.transform);
        // The parent makes Baby part of the scene's hierarchy, since Find only sees objects active
        // in it.
        baby.AddComponent<AutoTidy>().delaybeforetidy = 1;
        var started = DateTime.UtcNow;
        Host.StartScene();
        Assert.NotNull(GameObject.Find("Baby"));
        // Destroy only stamps a removal time; Find stops returning Baby once that time passes,
        // polled here for up to 3 seconds.
        Assert.True(SpinWait.SpinUntil(() => GameObject.Find("Baby") == null, TimeSpan.FromSeconds(3)));
        // Confirms Baby was not removed before its one-second delay.
        Assert.True(DateTime.UtcNow - started >= TimeSpan.FromSeconds(1));
    }

    [Fact]
    public void MyRound_RoundsToThePlacesGiven_HalfToEven()
    {
        // 2.5 lies exactly midway, so rounding half to even gives 2, not 3.
        Assert.Equal(2f, CF.myRound(2.5f, 0));
        Assert.Equal(3.14f, CF.myRound(3.14159f, 2));
    }

    [Fact]
    public void MainScript_SetsSaveDataFolderAtAwake()
    {
        Host.StartScene();
        // The temporary folder's full name has no trailing separator; the field is expected to add
        // "/".
        Assert.Equal(dataFolder + "/", scene.GameManager.saveDataFolder);
    }

    [Fact]
    public void Donate_AsksTheHostToOpenTheDonatePage()
    {
        var output = new StringWriter();
        var console = Console.Out;
        // OpenURL writes to the console, so output is captured here and restored in finally even
        // if Donate throws.
        Console.SetOut(output);
        try { scene.QR.Donate(); }
        finally { Console.SetOut(console); }
        Assert.StartsWith("OpenURL: https://www.paypal.com/donate?", output.ToString());
    }
}
