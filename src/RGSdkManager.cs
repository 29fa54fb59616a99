/*
 * Bridges to a native Android library through AndroidJavaClass. Each public call checks the
 * platform, and only Android forwards it by name to the Java instance; the iPhone branches are
 * empty and the editor just logs. onError logs the code it receives, and onShareOk does nothing.
 */
using UnityEngine;

public class RGSdkManager : MonoBehaviour
{
    /// <summary>
    /// Fully qualified Java class whose static GetInstance supplies the object every call goes
    /// through.
    /// </summary>
    private string className = "com.belvotix.mylibrary.RGSdk";

    /// <summary>
    /// 测试接口
    /// </summary>
    /// <param name="message"></param>
    public void SdkTest(string message)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            CallSdkApi("SdkTest", message);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else if (Application.platform == RuntimePlatform.OSXEditor ||
           Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log("!!编辑器下，尝试调用native sdk");
        }
    }

    public bool IsWechatAvailable()
    {
        bool result = false;
        if (Application.platform == RuntimePlatform.Android)
        {
            // On other platforms the result stays false, except in the editor, where it is forced
            // to true.
            result = CallSdkApiReturn<bool>("IsWechatInstalled");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else if (Application.platform == RuntimePlatform.OSXEditor ||
           Application.platform == RuntimePlatform.WindowsEditor)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// 分享消息
    /// </summary>
    /// <param name="text"></param>
    /// <param name="scene"></param>
    public void WXShareText(string text, WXScene scene=WXScene.WXSceneSession)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The scene enum is passed as its int value, placed before the text.
            CallSdkApi("ShareText", (int)scene, text);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else if (Application.platform == RuntimePlatform.OSXEditor ||
           Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log("!!编辑器下，尝试调用native sdk");
        }
    }

    /// <summary>
    /// 分享图片，图片需要二进制传输
    /// </summary>
    /// <param name="texture"></param>
    /// <param name="scene"></param>
    public void WXShareImage(Texture2D texture, WXScene scene = WXScene.WXSceneSession)
    {
        if (texture == null) return;
        // Encoding happens before the platform check, so it runs on every platform, even where
        // nothing is sent.
        byte[] pngData = texture.EncodeToPNG();
        if (Application.platform == RuntimePlatform.Android)
        {
            CallSdkApi("ShareImage", (int)scene, pngData);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else if (Application.platform == RuntimePlatform.OSXEditor ||
           Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log("!!编辑器下，尝试调用native sdk");
        }
    }
    /// <summary>
    /// 登录微信
    /// </summary>
    public void WXLogin()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            CallSdkApi("wxLogin");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else if (Application.platform == RuntimePlatform.OSXEditor ||
           Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log("!!编辑器下，微信登录使用测试数据");
        }
    }
    /// <summary>
    /// Fetches the Java instance anew for each call and passes this GameObject's name, so renaming
    /// the object changes what the Java side receives.
    /// </summary>
    private AndroidJavaObject GetCurrentAndroidJavaObject()
    {
        //实例化并设置game物体名称
        using (AndroidJavaClass jc = new AndroidJavaClass(className))
            return jc.CallStatic<AndroidJavaObject>("GetInstance",this.gameObject.name);      
    }

    protected void CallSdkApi(string apiName, params object[] args)
    {
        // The using block disposes the Java reference right after the call.
        using (AndroidJavaObject jo = GetCurrentAndroidJavaObject())
            jo.Call(apiName, args);
    }

    protected T CallSdkApiReturn<T>(string apiName, params object[] args)
    {
        // Works like CallSdkApi but returns the Java result converted to T, for example bool for
        // IsWechatInstalled.
        using (AndroidJavaObject jo = GetCurrentAndroidJavaObject())
            return jo.Call<T>(apiName, args);
    }



    public void onError(string errorCode)
    {
        Debug.LogError("微信回调错误码: " + errorCode);
    }

    public void onShareOk()
    {
        
    }
}
