using UnityEngine;
using UnityEngine.UI;
using ZXing;
using ZXing.QrCode;
using NativeGalleryNamespace;

public class QRscript : MonoBehaviour
{
    private WebCamTexture camTexture;
    private Rect screenRect;

    public string textToGenerate = "https://www.example-studio.example/";
    public bool scan;
    public Texture2D QRTexture;

    public Image QRimage;

    public InputField URLinputField;
    public Text DisplayText;

    public Color BGcolor = new Color(1, 1, 1); // 255,255,255 White
    public Color QRcolor = new Color(0, 0, 0); // 0,0,0 Black


    void Start()
    {



    }


    private static Color32[] EncodeTextToQR(string textForEncoding, int width, int height)
    {

        var newQRwriter = new BarcodeWriter
        {
            Format = BarcodeFormat.QR_CODE,
            Options = new QrCodeEncodingOptions
            {
                Height = height,
                Width = width
            }
        };

        return newQRwriter.Write(textForEncoding);

    }


    public Texture2D GenerateQR(string text)
    {
        // The encoder and the sprite rect in GenerateQRfromButton take their size from this texture.
        Texture2D encoded = new Texture2D(256, 256);


        var newColors = EncodeTextToQR(text, encoded.width, encoded.height);


        for (int i = 0; i < newColors.Length; i++)
        {

            var newColour32 = newColors[i];

            // some black code
            if (newColour32.r == 0 && newColour32.g == 0 && newColour32.b == 0)
            {

                newColors[i] = QRcolor; //New Black pixel color
            }
            else
            {
                newColors[i] = BGcolor; // New White pixel color
            }
        }




        //apply all changed pixel values
        encoded.SetPixels32(newColors);

        encoded.Apply();

        return encoded;

    }


    public void GenerateQRfromButton()
    {



        // do not allow empty string
        textToGenerate = URLinputField.text;

        // Only the empty string is rejected; whitespace-only input is still encoded and saved.
        if (textToGenerate != "")
        {


            if (QRTexture != null) { Destroy(QRimage.sprite); Destroy(QRTexture); }

            // generate and attach to reason the texture
            QRTexture = GenerateQR(textToGenerate);

            SetDisplayText(textToGenerate);



            // Create a sprite out of the raw texture and assign it to a sprite containter (an UI image in this case)
            QRimage.sprite = Sprite.Create(QRTexture, new Rect(0, 0, QRTexture.width, QRTexture.height), new Vector2());


            // Saving runs before the success popup, so an exception while writing the file stops
            // the popup.
            SaveQRToFile();

            //Show Success Popup;
            PopupBarScript.ShowPopupText("QR Code saved!", PopupBarScript.DisplayTypes.Success);


        }
        else
        {
            SetDisplayText("");

            //Show Error Popup;
            PopupBarScript.ShowPopupText("ERROR: Please enter some text!", PopupBarScript.DisplayTypes.Error);


        }



    }


    public void SetDisplayText(string passedText)
    {

        DisplayText.text = passedText;

    }

    public void SaveQRToFile()
    {


        byte[] bytes = QRTexture.EncodeToPNG();


        //script to format given text correctly for a filename
        string fileNameText = URLinputField.text.Replace("https", "");
        fileNameText = fileNameText.Replace("http", "");
        fileNameText = fileNameText.Replace("www.", "");


        // Only ASCII letters and digits stay, so input with none of them saves as "QR_.png" and
        // overwrites the last such file.
        fileNameText = System.Text.RegularExpressions.Regex.Replace(fileNameText, @"[^a-zA-Z0-9]", "");


        // The gallery save takes a callback; the local copy below runs without waiting for it.
        NativeGallery.SaveImageToGallery(bytes, "HGQRcodes", "QR_" + fileNameText + ".png", (bool success, string path) =>
        {

            // not using the handler so could write something here later.

            SetDisplayText(DisplayText.text);
        });






        var folderPath = Application.persistentDataPath + "/GeneratedQR/";

        if (!System.IO.Directory.Exists(folderPath))
        {
            System.IO.Directory.CreateDirectory(folderPath);
        }

        // The same cleaned name is used here, so equal input overwrites the earlier file.
        System.IO.File.WriteAllBytes(folderPath + ("QR_" + fileNameText + ".png"), bytes);

        // Phones have no shell to open a folder; there the gallery copy above is the one to see.
        if (!Application.isMobilePlatform)
            OpenPersistentDataPathFolder("GeneratedQR");


    }



    public static void OpenProjectFolder()
    {

        System.Diagnostics.Process.Start(System.IO.Path.GetDirectoryName(Application.dataPath) + "/");

    }

    public static void OpenPersistentDataPathFolder(string subFolderPath = "")
    {

        // Process.Start on a folder path asks the operating system to open it, which only works
        // where a shell can do that.
        System.Diagnostics.Process.Start(Application.persistentDataPath + "/" + subFolderPath);

    }

    public void Donate()
    {

        Application.OpenURL("https://www.paypal.com/donate?hosted_button_id=YOUR_BUTTON_ID");


    }
}
