/*
 * Collects a player name, sends it with the game id as a create request, and on success saves the
 * returned id and name to local user data before calling the callback passed to OPenPanel.
 * OPenPanel must run first, since the success path invokes jumpMethod.
 */
using WelleVik.Communication.Request;
using UnityEngine;
using UnityEngine.UI;

public class CreateNamePanel : MonoBehaviour
{
    public InputField ifd;
    public UIMainController umc;
    public Text messageHint;
    [System.NonSerialized]
    public RecordPanel rcp;
    [System.NonSerialized]
    public System.Action jumpMethod;

    public void OPenPanel(System.Action method,string mess=""){
        this.gameObject.SetActive(true);
        jumpMethod = method;
        // An empty mess falls back to the default hint text.
        if (mess!="")
        {
            messageHint.text=mess;
        }
        else{
             messageHint.text = GameData.getText("72");
        }
    }
    public void UploadName()
    {
        UserData data = GlobalManager.getUserData();
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            umc.DisplayTips(GameData.getText("386"), 0.0f);
        }
        else
        {
            if (ifd.text != string.Empty)
            {
                // Names of 20 or more characters are rejected, so at most 19 are accepted.
                if (ifd.text.Length < 20)
                {
                    int userid;
                    if (ApiManager.Create(new RankCreateRequest{GameId=Consts.GAME_ID, UserName=ifd.text },out userid))
                    {
                        ClosePanel();

                        // A returned id of zero leaves the stored UserId unchanged.
                        if(userid!=0){
                        data.UserId = userid;
                        }
                        data.GemName = ifd.text;
                        GlobalManager.saveUserData(data);


                        jumpMethod();
                    }
                    else
                    {
                        umc.DisplayTips(GameData.getText("260"), 0.5f);
                        ifd.text="";
                        return;
                    }
                }
                else
                {
                    umc.DisplayTips(GameData.getText("261"), 0.5f);
                }
            }
            else
            {
                umc.DisplayTips(GameData.getText("72"), 0.5f);
            }
        }
        
        // Runs on every path except the rejected request, which clears the field itself; on
        // success it runs after jumpMethod.
        ifd.text = "";
    }

   
    public void ClosePanel(){
        this.gameObject.SetActive(false);
    }
}
