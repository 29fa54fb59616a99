/*
 * Loads and caches game tables and localized text from Unity Resources, and reads and writes the
 * player's save file on disk. Localized text and per-type table lists are parsed on first request
 * and kept in static caches until cleared; GlobalManager.RefreshScene clears both. Save data is
 * turned into JSON with LitJson and, unless IS_DUG is set, passed through EncryptUtils with
 * ENCRYPTKEY before writing, and getData reverses those steps. Every disk path is getSystemPath
 * plus a file name chosen from WINDOWS_TYPE.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class GameData
{
    /// <summary>
    /// 加密秘钥
    /// </summary>
    public const string ENCRYPTKEY = "changeme";

    /// <summary>
    /// Keyed by the table type's full name from Type.ToString(). Values are the List&lt;T&gt;
    /// objects built by getAllData, so every caller receives the same list instance until the entry
    /// is removed.
    /// </summary>
    public static System.Collections.Generic.Dictionary<string, object> dataCache = new System.Collections.Generic.Dictionary<string, object>();

    /// <summary>
    /// Because this constant is non-empty, each save-file path below uses it as the file name
    /// rather than the type name or "UserData".
    /// </summary>
    public const string WINDOWS_TYPE = "asharedassets";

    /// <summary>
    /// Filled on the first getText call. Setting it to null makes the next call reload the text for
    /// the current language.
    /// </summary>
    public static Dictionary<string, string> dicTextData = null;

    /// <summary>
    /// When true, save files are written and read as plain JSON and skip EncryptUtils.
    /// </summary>
    public static bool IS_DUG = false;

    /// <summary>
    /// 获取本地语言
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string getText(string key)
    {
        string value = "";
        // The table is built once, using the language in effect at the first call, and stays in
        // that language until dicTextData is reset.
        if (dicTextData == null)
        {
            dicTextData = new Dictionary<string, string>();
            string lang = GlobalManager.language.ToString();
            TextAsset txt = Resources.Load<TextAsset>("GameData/" + lang + "/TextData");
            // Each line has the form "key|text". For example, "10|Hello" maps "10" to "Hello".
            // Lines without a '|' are skipped, and anything after a second '|' is dropped. A
            // repeated key makes Add throw, which leaves the dictionary partly filled.
            string[] arrData = txt.text.Split('\n');
            foreach (var tempData in arrData)
            {
                string[] arrLanText = tempData.Split('|');
                if (arrLanText.Length > 1)
                {
                    dicTextData.Add(arrLanText[0], arrLanText[1]);
                }
            }
        }

        // For a missing key, TryGetValue sets value to null, so the caller gets null rather than
        // an empty string.
        dicTextData.TryGetValue(key, out value);
        return value;
    }

    /// <summary>
    /// 获取表格的全部数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static List<T> getAllData<T>()
    {
        Type type = typeof(T);
        object res = null;
        dataCache.TryGetValue(type.ToString(), out res);
        if (res == null)
        {
            // On a cache miss the table loads from "GameData/<language>/<type full name>", for
            // example "GameData/English/..." under the default language. The parsed list is then
            // cached.
            string lang = GlobalManager.language.ToString();
            res = JsonMapper.ToObject<List<T>>(Resources.Load<TextAsset>("GameData/" + lang + "/" + type.ToString()).text);
            dataCache[type.ToString()] = res;
        }
        return res as List<T>;
    }

    /// <summary>
    /// 清除缓存数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public static void clearCache<T>()
    {
        Type type = typeof(T);
        // The next getAllData<T> reloads the table from Resources in whatever language is current.
        dataCache.Remove(type.ToString());
    }

    /// <summary>
    /// 获取指定ID的表格数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="ID"></param>
    /// <returns></returns>
    public static T getSingleData<T>(int ID)
    {
        List<T> listAllData = getAllData<T>();
        // T must expose a public int property named ID. Otherwise the property lookup or the
        // unboxing cast fails.
        PropertyInfo idProp = typeof(T).GetProperty("ID");
        // Linear scan in which the first match wins. If nothing matches, the method returns
        // default(T), which is null for classes.
        foreach (T temp in listAllData)
        {
            if ((int)idProp.GetValue(temp, null) == ID)
            {
                return temp;
            }
        }
        return default(T);
    }


    /// <summary>
    /// 获取数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static T getData<T>()
    {
        Type type = typeof(T);

        //在System文件获取目录
        string filePath = getSystemPath() + (!string.IsNullOrEmpty(WINDOWS_TYPE) ? WINDOWS_TYPE : type.ToString()) + ".json";

        // A missing file yields default(T). GlobalManager.getUserData then leaves its cache null
        // and tries the disk again on its next call.
        if (!System.IO.File.Exists(filePath))
            return default(T);
        string data = System.IO.File.ReadAllText(filePath);
        string DecryptData = "";
        if (IS_DUG)
        {
            DecryptData = data;
        }
        else
        {
            DecryptData = EncryptUtils.symmetry_Decode(data, ENCRYPTKEY);
        }
        // Decode or parse errors are not caught here and reach the caller.
        return JsonMapper.ToObject<T>(DecryptData);
    }

    /// <summary>
    /// 获得源文件内的数据(resources文件夹)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static T getResourcesData<T>()
    {
        Type type = typeof(T);
        // Unlike getAllData, this path has no language folder and the result is not cached.
        return JsonMapper.ToObject<T>(Resources.Load<TextAsset>("GameData/" + type).text);
    }

    /// <summary>
    /// 重置用户数据
    /// </summary>
    public static void resetUserData()
    {
        GlobalManager.userData = null;
        //在System文件获取目录
        string filePath = getSystemPath() + (!string.IsNullOrEmpty(WINDOWS_TYPE) ? WINDOWS_TYPE : "UserData") + ".json";
        // Once the file is deleted, getUserData finds nothing and returns null until initUserData
        // or saveUserData writes a new save.
        if (System.IO.File.Exists(filePath))
            System.IO.File.Delete(filePath);
    }

    /// <summary>
    /// 初始化用户数据
    /// </summary>
    public static void initUserData()
    {
        //在System文件获取目录
        string filePath = getSystemPath() + (!string.IsNullOrEmpty(WINDOWS_TYPE) ? WINDOWS_TYPE : "UserData") + ".json";

        // On first launch a default UserData is created and written immediately.
        if (!System.IO.File.Exists(filePath))
        {
            UserData userData = new UserData();
            GlobalManager.saveUserData(userData);
        }
        else
        {
            // An existing save restores its language setting. getText and getAllData pick their
            // folder from GlobalManager.language, so text cached before this call stays in the old
            // language.
            GlobalManager.language = (LanguageCategory)GlobalManager.getUserData().Language;
        }

    
    }

    public static void initUserData(UserData userData)
    {
        GlobalManager.saveUserData(userData);
    }

    /// <summary>
    /// 存储数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="data"></param>
    public static void saveData<T>(T data)
    {
        try
        {
            // Every T is written to the same path that getData reads.
            string json = JsonMapper.ToJson(data);
            //在System文件获取目录
            string filePath = getSystemPath() + (!string.IsNullOrEmpty(WINDOWS_TYPE) ? WINDOWS_TYPE : "UserData") + ".json";
            string fileText = "";
            if (IS_DUG)
            {
                fileText = json;
            }
            else
            {
                fileText = EncryptUtils.symmetry_Encode(json, ENCRYPTKEY);
            }
            FileUtils.writeFile(filePath, fileText);
        }
        catch (Exception e)
        {
            // Serialization or write failures are only logged. The caller cannot tell that the
            // save did not happen.
            Debug.LogError(e);
        }
     
    }

    /// <summary>
    /// 将加密字符串解析为用户数据
    /// </summary>
    /// <param name="data"></param>
    public static UserData replaceData(string data)
    {
        try
        {
            // Always decodes with the key, even when IS_DUG is set. Any decode or parse error
            // returns null.
            return JsonMapper.ToObject<UserData>(EncryptUtils.symmetry_Decode(data, ENCRYPTKEY));
        }
        catch (Exception e)
        {

        }

        return null;

    }

    /// <summary>
    /// 将数据转换为字符串格式
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="data"></param>
    public static string transformationData<T>(T data)
    {
        try
        {
            // Produces plain, unencrypted JSON. A failure returns an empty string.
            return JsonMapper.ToJson(data);
        }
        catch (Exception e)
        {

        }
        return "";
    }

    /// <summary>
    /// 获取系统目录
    /// </summary>
    /// <returns></returns>
    public static string getSystemPath()
    {
        // Desktop editors and desktop players keep the save beside Application.dataPath. Every
        // other platform uses Application.persistentDataPath.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor
             || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            return Application.dataPath + "/";
        }

        //每个应用程序的永久数据的路径。
        return Application.persistentDataPath + "/";
    }


    /// <summary>
    /// 将字符串格式转换为对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="data"></param>
    /// <returns></returns>
    public static T JsonToObject<T>(string data)
    {
        try
        {
            // A parse failure returns default(T) instead of throwing.
            return JsonMapper.ToObject<T>(data);
        }
        catch (Exception e)
        {

        }
        return default(T);
    }
}
