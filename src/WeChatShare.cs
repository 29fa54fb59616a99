/*
 * Shares screenshots and text to a WeChat chat or the WeChat timeline. On Android, a coroutine
 * grabs the whole screen after rendering, PNG-encodes it and hands the bytes to a Java plugin
 * class through AndroidJavaClass. On iOS, the captured Texture2D goes to RGSdkManager.WXShareImage
 * instead. Both paths hide the sharing/download panel on success, and Start records whether the
 * app is installed in GlobalManager.judgingInstallationWechat.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WeChatShare : MonoBehaviour
{
    public Text tt;
    public UIController uic;

    private AndroidJavaClass unity;
    private AndroidJavaObject pluginObject;
    private string className = "com.belvotix.mylibrary.RGSdk";
    public RGSdkManager sdkManager;

    // Use this for initialization
    void Start()
    {
        // Any exception from the availability check is swallowed, so the global flag keeps its
        // earlier value.
        try
        {
            JudgingInstallationWechat();
        }
        catch (Exception)
        {
        }
        
    }

    /// <summary>
    /// 安卓
    /// </summary>
    /// <param name="type"></param>
    public void OnShareButtonClickAndroid(int type)
    {
        Rect rect = new Rect(0, 0, Screen.width, Screen.height);

        // Type 1 shares to a single chat and type 2 to the timeline; any other value does nothing.
        if (type == 1)
        {
            //微信好友
            StartCoroutine(CaptureByRect(rect, WXScene.WXSceneSession));
        }
        else if (type == 2)
        {
            //朋友圈
            StartCoroutine(CaptureByRect(rect, WXScene.WXSceneTimeline));
        }
    }

    /// <summary>
    /// 安卓分享
    /// </summary>
    /// <param name="mRect"></param>
    /// <param name="scene"></param>
    /// <returns></returns>
    IEnumerator CaptureByRect(Rect mRect, WXScene scene)
    {
        // ReadPixels needs the finished frame, hence the wait until the end of the frame before
        // capturing.
        yield return new WaitForEndOfFrame();
        try
        {
            Texture2D tex = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGB24, false);

            tex.ReadPixels(mRect, 0, 0);

            tex.Apply();

            byte[] imageBytes = tex.EncodeToPNG();

            //压缩过程
            Texture2D thumbnail = ScaleTexture(tex, 100, 100);
            byte[] thumbnailBytes = thumbnail.EncodeToPNG();
            Destroy(thumbnail);
            Destroy(tex);

            //调用安卓的方法
            AndroidJavaClass jc = new AndroidJavaClass(className);
            // The plugin instance is fetched with this GameObject's name, then ShareImage receives
            // the scene as its enum integer and the full-size PNG bytes.
            pluginObject = jc.CallStatic<AndroidJavaObject>("GetInstance", gameObject.name);
            pluginObject.Call("ShareImage", (int)scene, imageBytes);
            jc.Dispose();
            uic.SharingDownloadPanel.gameObject.SetActive(false);
        }
        catch (Exception e)
        {
            // On any failure the exception text is shown in tt and the sharing panel stays open.
            tt.text = e.ToString();
        }
    }

    Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
    {
        Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, true);
        Color[] rpixels = result.GetPixels(0);
        // incX reduces to 1/targetWidth; for a 100-wide target, px 250 maps to column 50 (u = 0.5)
        // and row 2 (v = 0.02).
        float incX = (1.0f / source.width) * ((float)source.width / targetWidth);
        float incY = (1.0f / source.height) * ((float)source.height / targetHeight);
        for (int px = 0; px < rpixels.Length; px++)
        {
            rpixels[px] = source.GetPixelBilinear(incX * ((float)px % targetWidth), incY * (Mathf.Floor(px / targetWidth)));
        }
        result.SetPixels(rpixels, 0);
        result.Apply();
        return result;
    }
    /// <summary>
    /// 测试用
    /// </summary>
    public void Test1()
    {
        // Test1 and Test2 share a fixed text through sdkManager, to a chat and to the timeline
        // respectively.
        sdkManager.WXShareText("《绝地装甲》是一款界面简洁、上手容易的坦克射击轻竞技游戏。", WXScene.WXSceneSession);
    }
    public void Test2()
    {
        sdkManager.WXShareText("《绝地装甲》是一款界面简洁、上手容易的坦克射击轻竞技游戏。", WXScene.WXSceneTimeline);
    }
    /// <summary>
    /// IOS
    /// 分享截屏
    /// </summary>
    public void OnShareButtonClickIOS()
    {
        StartCoroutine(TakeScreenshot());
    }

    IEnumerator TakeScreenshot()
    {
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        // The iOS path always targets the timeline and passes the texture itself rather than
        // encoded bytes.
        sdkManager.WXShareImage(tex, WXScene.WXSceneTimeline);//分享到朋友圈
        Destroy(tex);
        uic.SharingDownloadPanel.gameObject.SetActive(false);//关闭分享下载面板
    }

    public void JudgingInstallationWechat()
    {
        GlobalManager.judgingInstallationWechat = sdkManager.IsWechatAvailable();
    }
}
