/*
 * Generates a random numeric activity code on the server for a chosen type and count, shows it,
 * and lets the user copy it or raise the count in fixed steps.
 */
using Communication;
using UnityEngine;
using UnityEngine.UI;

public class ActivityController : MonoBehaviour
{
    public Text txtNumber;
    public Dropdown droDownType;
    public InputField infCount;
    public Button btnCreate;

    void Start()
    {
        // The count starts at 0, so create does nothing until the user raises it.
        this.infCount.text = "0";
    }

    void Update()
    {

    }

    public void CreateActitviryCode()
    {
        // Disabling the Button component blocks repeat clicks. It is re-enabled at once on a count
        // of 0 or less (an empty or non-numeric field counts as 0), otherwise 2 seconds later.
        btnCreate.enabled = false;
        int type = this.droDownType.value;
        int.TryParse(this.infCount.text, out int count);
        if (count <= 0) { btnCreate.enabled = true; return; }
        // The code is drawn between 100000 and 999999, giving six digits.
        int code = MathUtils.GetRandomNumber(100000,999999);
        // A null response and a false Result both land in the error branch.
        ResponseBase r = ApiManager.AddPromotionAward(code.ToString(), type, count);
        if (r != null && r.Result)
        {
            this.txtNumber.text = code.ToString();
        }
        else
        {
            // With no response, the text keyed 386 supplies the message instead of ErrorMsg.
            this.txtNumber.text = "错误" + (r != null ? r.ErrorMsg : GameData.getText("386"));
        }

        // Invoke finds recover by name, so renaming that method stops the button from ever being
        // re-enabled.
        this.Invoke("recover", 2);
    }

    private void recover()
    {
        this.btnCreate.enabled = true;
    }

    public void CopyActiviryCode()
    {
        GUIUtility.systemCopyBuffer = "活动码:" + this.txtNumber.text + ",首页设置输入活动码即可。";
    }

    public void Add50Number()
    {
        // An empty or non-numeric field counts as 0 before adding.
        if(string.IsNullOrEmpty(this.infCount.text))
        {
            this.infCount.text = "0";
        }
        int.TryParse(this.infCount.text, out int number);
        // For example, text 120 becomes 170.
        number += 50;
        this.infCount.text = number.ToString();
    }

    public void Add100Number()
    {
        if (string.IsNullOrEmpty(this.infCount.text))
        {
            this.infCount.text = "0";
        }
        int.TryParse(this.infCount.text, out int number);
        number += 100;
        this.infCount.text = number.ToString();
    }


    public void AddNumber()
    {
        if(string.IsNullOrEmpty(this.infCount.text))
        {
            this.infCount.text = "0";
        }
        int.TryParse(this.infCount.text, out int number);
        // Each call adds 1000, so 0 becomes 1000.
        number += 1000;
        this.infCount.text = number.ToString();
    }

    public static void CopyToClipboard(string input)
    {
        // This only works on Android: it asks the Unity player activity to run its
        // copyTextToClipboard method and returns quietly when there is no current activity.
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject _currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        if (_currentActivity == null)
        {
            return;
        }

        _currentActivity.Call("copyTextToClipboard", input);
    }
}
