/*
 * Settings panel that reads and writes the saved user data for music, sound, picture quality, the
 * luminous effect and language, and shows each setting through the icons list. Each handler
 * fetches the user data, changes one field, updates the matching icons and saves the data back.
 * Icons 0 and 1 show music state, 2 and 3 show sound, 4 to 6 show the three quality levels, and 7
 * shows the luminous effect. Enabling the panel redraws the music and sound icons and the language
 * label from the saved data.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SetupPanel : MonoBehaviour
{
    public List<Image> icons = new List<Image>();
    public UIMainController uic;

    public Image panel;
    public void PictureQuality(int quality)
    {
        //声音

        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod
            .cuttingAudios[5]);
        StartPictureQuality(quality);
    }

    //背光效果

    public GameObject post;
    /// <summary>
    /// Quality 0, 1 or 2 sets that Unity quality level with expensive changes applied, shows only
    /// the matching icon among 4 to 6 and stores the level. Any other value changes nothing, but
    /// the user data is still saved.
    /// </summary>
    public void StartPictureQuality(int quality)
    {
        UserData userData = GlobalManager.getUserData();
        switch (quality)
        {
            case 0:

                QualitySettings.SetQualityLevel(0,true);

                icons[4].gameObject.SetActive(true);
                icons[5].gameObject.SetActive(false);
                icons[6].gameObject.SetActive(false);
                userData.GemPictureQuality = 0;

                break;
            case 1:

                QualitySettings.SetQualityLevel(1,true);
                icons[4].gameObject.SetActive(false);
                icons[5].gameObject.SetActive(true);
                icons[6].gameObject.SetActive(false);
                userData.GemPictureQuality = 1;

                break;
            case 2:

                QualitySettings.SetQualityLevel(2, true);

                icons[4].gameObject.SetActive(false);
                icons[5].gameObject.SetActive(false);
                icons[6].gameObject.SetActive(true);
                userData.GemPictureQuality = 2;

                break;
        }

        GlobalManager.saveUserData(userData);




    }


    /// <summary>
    /// Toggles from the saved flag: 1 turns the effect off, and any other value turns it on.
    /// </summary>
    public void LuminousEfficiency()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();
        if (userData.ISLuminousEfficiency == 1)
        {


            StartLuminousEfficiency(0);

        }
        else
        {


            StartLuminousEfficiency(1);

        }
    }
    
    /// <summary>
    /// Any nonzero isOpen counts as on: it shows icon 7 and the post object and stores 1, while 0
    /// hides both and stores 0.
    /// </summary>
    public void StartLuminousEfficiency(int isOpen)
    {

       
        UserData userData = GlobalManager.getUserData();
        if (isOpen == 0)
        {
            icons[7].gameObject.SetActive(false);
            post.gameObject.SetActive(false);
            userData.ISLuminousEfficiency = 0;
        }
        else
        {
            icons[7].gameObject.SetActive(true);
            post.gameObject.SetActive(true);

            userData.ISLuminousEfficiency = 1;
        }

        GlobalManager.saveUserData(userData);


    }


    public Text languageText;
    private void OnEnable()
    {
        MusicSwitchDisplay();
        SoundSwitchDisplay();
        // ClossPanel and both language methods hide panel, so it is shown again on each enable.
        panel.gameObject.SetActive(true);
        // Values 0, 1 and 2 match those stored by SwitchLanguage and RefreshLanguage; an unknown
        // value leaves the label as it was.
        switch (GlobalManager.getUserData().Language)
        {
            case 0:
                languageText.text = "English";
                break;

            case 1:
                languageText.text = "简体中文";
                break;

            case 2:
                languageText.text = "繁體中文";
                break;

            default:
                return;
        }
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    public void ClossPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);

        // Hides both this object and panel; OnEnable shows panel again on the next open.
        this.gameObject.SetActive(false);
        panel.gameObject.SetActive(false);
    }
    /// <summary>
    /// 重新开始游戏
    /// </summary>
    public void ReStartGame()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);


        GlobalManager.loadSceneLoading("BattleScene2");
    }
    /// <summary>
    /// 打开转视镜
    /// </summary>
    /// <param name="gb">用于转视镜的物体</param>
    public void RotatingLens(GameObject gb)
    {

        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);

        // Shows the lens panel and its base map, hides this panel and raises isRotatingLens;
        // RotatingLensPanel.ClossPanel undoes all three.
        gb.SetActive(true);
        gb.GetComponent<RotatingLensPanel>().baseMap.gameObject.SetActive(true);
       this.gameObject.SetActive(false);
        ClickMethod.onlyClickMethod.isRotatingLens = true;


    }
    /// <summary>
    /// 音乐开关显示
    /// </summary>
    public void MusicSwitchDisplay()
    {
        // IsMusic 0 shows icon 0 and 1 shows icon 1; any other value leaves both icons as they
        // are.
        switch (GlobalManager.getUserData().IsMusic)
        {
            case 0:
                icons[0].gameObject.SetActive(true);
                icons[1].gameObject.SetActive(false);
                break;
            case 1:
                icons[0].gameObject.SetActive(false);
                icons[1].gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 音乐开关
    /// </summary>
   public void MusicSwitch()
    {
        UserData userData = GlobalManager.getUserData();
        
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // 0 means music on: switching from 0 to 1 stops the background music, and switching from 1
        // to 0 restarts it with cuttingAudios indexed by ChooseGround. For example, ChooseGround 2
        // plays cuttingAudios[2].
        switch (userData.IsMusic)
        {
            case 0:
                icons[0].gameObject.SetActive(false);
                icons[1].gameObject.SetActive(true);
                userData.IsMusic = 1;
                AudioUtils.stopBackGroundMusic();
                GlobalManager.saveUserData(userData);
                break;
            case 1:
                icons[0].gameObject.SetActive(true);
                icons[1].gameObject.SetActive(false);
                userData.IsMusic = 0;
                AudioUtils.playBackGroundMusic(ClickMethod.onlyClickMethod.cuttingAudios[userData.ChooseGround]);
                GlobalManager.saveUserData(userData);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 声音开关显示
    /// </summary>
    public void SoundSwitchDisplay()
    {
        switch (GlobalManager.getUserData().IsSound)
        {
            case 0:
                icons[2].gameObject.SetActive(true);
                icons[3].gameObject.SetActive(false);
                break;
            case 1:
                icons[2].gameObject.SetActive(false);
                icons[3].gameObject.SetActive(true);
                break;
            default:
                break;


        }
    }
    /// <summary>
    /// 声音开关
    /// </summary>
    public void SoundSwitch()
    {
        UserData userData = GlobalManager.getUserData();
        // Unlike the other buttons, the click sound plays only on the switch from 1 to 0, after
        // the flag has changed.
        switch (userData.IsSound)
        {
            //是否开启，开关
            case 0:
                {
                    icons[2].gameObject.SetActive(false);
                    icons[3].gameObject.SetActive(true);
                    userData.IsSound = 1;
                    GlobalManager.saveUserData(userData);
                }
                break;
            case 1:
                {
                    icons[2].gameObject.SetActive(true);
                    icons[3].gameObject.SetActive(false);
                    userData.IsSound = 0;
                    AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);

                    GlobalManager.saveUserData(userData);
                }
                break;
            default:
                break;
        }
    }
    public Image languagePanel;

    public void OpenLanguageSwicth()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        languagePanel.gameObject.SetActive(true);
    }
    public void ClosLanguageSwicth()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        languagePanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stores the language in the user data and in GlobalManager.language, hides this panel, the
    /// language panel and panel, updates the main icon and saves. GlobalManager.RefreshScene is
    /// called last, after the save.
    /// </summary>
    public void SwitchLanguage(int value)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);

        var u = GlobalManager.getUserData();
        u.Language = value;
        GlobalManager.language = (LanguageCategory)value;

        this.gameObject.SetActive(false);
        languagePanel.gameObject.SetActive(false);
        uic.SwitchIcon(value);
        
        GlobalManager.saveUserData(u);
        panel.gameObject.SetActive(false);
        GlobalManager.RefreshScene();
    }

    /// <summary>
    /// Switches language in place, without RefreshScene. It drops GameData.dicTextData and clears
    /// GameData.dataCache before saving, then calls Reset on every active I18NText found in the
    /// scene, so the resets run after the caches are emptied.
    /// </summary>
    public void RefreshLanguage(int value)
    {
        UserData u = GlobalManager.getUserData();
        u.Language = value;
        GlobalManager.language = (LanguageCategory)value;
        GameData.dicTextData = null;
        GameData.dataCache.Clear();


        GlobalManager.saveUserData(u);

        I18NText[] texts = FindObjectsOfType<I18NText>();
        panel.gameObject.SetActive(false);

        if (texts != null && texts.Length != 0)
        {
            foreach (I18NText text in texts)
            {
                text.Reset();
            }
        }

        this.gameObject.SetActive(false);
        languagePanel.gameObject.SetActive(false);
        uic.SwitchIcon(value);
    }
}
