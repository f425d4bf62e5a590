/*
 * Test screen for ad setup: on start it downloads a plain-text config, finds the first line that
 * begins with the package name and starts AdsManager with AdMob when that line ends in ":a", or
 * with StartApp otherwise. Every Unity log message is appended to txtMessage with colour markup by
 * type. Escape quits the app unless StartApp takes the back press.
 */
using StartApp;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Test : MonoBehaviour
{
#region Constant

    private const string package = "pikachu_garvito";

#endregion Constant

#region Private Variable

    public Text     txtMessage;

    public string CheckAdsURL = "https://config.example/GameConfig.txt";

#endregion Private Variable

#region Unity Callback

    // Use this for initialization
    void Start()
    {
        txtMessage.text = string.Empty;
        Application.RegisterLogCallback(HandleLog);
        StartCoroutine(CheckAds());
    }

    // The callback writes to txtMessage, so it goes with this screen.
    void OnDestroy()
    {
        Application.RegisterLogCallback(null);
    }

    IEnumerator CheckAds()
    {
        WWW www = new WWW(CheckAdsURL);
        yield return www;
        var config = www.text;

        var splits = config.Split('\n');
        for(int i = 0; i < splits.Length; ++i)
        {
            if(splits[i] != null)
            {
                Debug.Log("Line " + i + ": " + splits[i]);
            }
            // Only the first matching line counts, because both branches break; if no line
            // matches, no ad network is started.
            if(splits[i] != null && splits[i].StartsWith(package))
            {
                if(splits[i].EndsWith(":a"))
                {
                    Debug.Log("Its here, init admob now");
                    // Init admob
                    Singleton<AdsManager>.Instance.InitApp(AdsType.ADMOB);
                    break;
                }
                else
                {
                    Debug.Log("Its here, init startapp now");
                    // Init startapp
                    Singleton<AdsManager>.Instance.InitApp(AdsType.START_APP);
                    break;
                }
            }
        }
    }

#endregion Unity Callback

#region Public Method

    public void ShowBanner_Clicked()
    {
        Singleton<AdsManager>.Instance.ShowBanner();
    }

    public void DeleteBanner_Clicked()
    {
        Singleton<AdsManager>.Instance.DeleteBanner();
    }

    public void ShowInterstitial_Clicked()
    {
        Singleton<AdsManager>.Instance.ShowInterstitial();
    }

    private void HandleLog(string logString, string stackTrace, LogType type)
    {
        string text = logString;
        switch(type)
        {
            case LogType.Warning:
                // The markup wraps the text in a colour tag and a closing [-]; errors and
                // exceptions also carry the stack trace inside the same colour.
                text = "[FFFF00FF]" + text + "[-]";
                break;
            case LogType.Error:
            case LogType.Exception:
                text = "[FF0000FF]" + text + "\n" + stackTrace + "[-]";
                break;
        }

        ShowLog(text);
    }

    private void ShowLog(string log)
    {
        txtMessage.text += "\n" + log;
    }


#endregion Public Method

#region Private Method

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            ExitApp();
        }
    }

    private void ExitApp()
    {
        // Because && stops early, onBackPressed is called only under StartApp; when it returns
        // true, StartApp handles the back press and the app stays open.
        if(Singleton<AdsManager>.Instance.adsType == AdsType.START_APP && StartAppWrapper.onBackPressed(gameObject.name))
        {
        }
        else
        {
            exit();
        }
    }

    private void exit()
    {
        Application.Quit();
    }

#endregion Private Method
}
