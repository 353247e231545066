/*
 * Starts downloading the page at url, then in Update polls until the download finishes. It cuts
 * out the text that starts three characters after id and ends at the next end marker, splits it on
 * double bars into param, and stores each entry in PlayerPrefs. If a second entry exists, it is
 * downloaded as an image whose pixels are copied into image. OnGUI draws that image as a button,
 * which opens the first entry only if it is an http or https address. The player script reads
 * entries 2 to 4 as numbers.
 */
using UnityEngine;

public class Parser : MonoBehaviour {
    
    public string url;
    public string id;
    private string html;
    private bool doneParam = false;
    private bool doneImage = false;

    private WWW www;
    public string[] param;

    public Texture2D image;
    public Rect showRect;

    public Texture2D newImage;
    private WWW wwwImage;

    void Start()
    {
        www = new WWW(url);
    }

    void Update()
    {
        if (www.isDone && !doneParam)
        {
            //parsering 
            html = www.text;
            // A failed download, or a reply without the id or the end marker after it, is left unread.
            int start = html.IndexOf(id);
            // The first marker after the id must lie at or past the cut point, which guarantees
            // that the IndexOf on the cut string finds it and never returns -1.
            if (start < 0 || html.IndexOf("&amp;&amp;", start) < start + id.Length + 3) { doneParam = true; return; }
            html = html.Substring(start + id.Length + 3);
            html = html.Substring(0, html.IndexOf("&amp;&amp;"));

            // Empty pieces are dropped, so indices shift when fields are empty; e.g. a||||b gives
            // two entries.
            param = html.Split(new string[] { "||" }, System.StringSplitOptions.RemoveEmptyEntries);
            if (param.Length > 1) wwwImage = new WWW(param[1]);

            
	        
            // The stored count tells readers how many InetParams keys exist.
            PlayerPrefs.SetInt("InetParamsCount", param.Length);
            for (int i = 0; i < param.Length; i++)
            {
                PlayerPrefs.SetString("InetParams" + i, param[i]);
            }
            
	        
            doneParam = true;
        }
        if (wwwImage != null && wwwImage.isDone && !doneImage){
            newImage = wwwImage.texture;
            image.Resize(newImage.width, newImage.height);
            image.SetPixels(newImage.GetPixels());
            image.Apply();
            doneImage = true;
        }

    }


    void OnGUI()
    {
        GUIStyle stylebackground = new GUIStyle();
        stylebackground.normal.background = image;
        // showRect holds screen fractions: x and width scale by screen width, y by screen height,
        // and height also by screen width.
        if (GUI.Button(new Rect(showRect.x * Screen.width, showRect.y * Screen.height, showRect.width * Screen.width, showRect.height * Screen.width), string.Empty, stylebackground))
        {
            if (param != null && param.Length > 0 && IsWebUrl(param[0]))
            {
                Application.OpenURL( param[0]);
            }
        }
    }

    private static bool IsWebUrl(string value)
    {
        System.Uri uri;
        return System.Uri.TryCreate(value, System.UriKind.Absolute, out uri)
            && (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps);
    }
}
