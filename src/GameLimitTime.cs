/*
 * Tracks the play time saved in UserData.CharacterTime and sets CharacterPlay once a threshold is
 * reached. Start compares the fetched welfare time with the stored timestamp to decide whether
 * counting restarts. Update adds frame time only while isUnderAge is false. SaveTime persists the
 * count when the app quits, pauses or loses focus.
 */
using DG.Tweening;
using RangerGame;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameLimitTime : MonoBehaviour
{
    private float time;

    public bool isUnderAge = false;

    void Start()
    {
        UserData userData = GlobalManager.getUserData();

        GlobalManager.welfareTime = ApiManager.AcquisitionTime();

        // A welfare time later than the stored one starts a new period: the timestamp moves
        // forward and both counters reset to 0. Otherwise the saved seconds carry on.
        if (GlobalManager.welfareTime - userData.CharacterPlayTime > 0)
        {
            userData.CharacterPlayTime = GlobalManager.welfareTime;

            userData.CharacterTime = 0;

            userData.CharacterPlay = 0;
        }
        else
        {
            time = userData.CharacterTime;
        }

        // Start always sets this flag, so Update's counting runs only if something else clears it.
        isUnderAge = true;

        GlobalManager.saveUserData(userData);
    }


    void Update()
    {
        if (!isUnderAge)
        {
            time += Time.deltaTime;
            // When the threshold is reached, the count is saved with CharacterPlay forced to 1,
            // and setting the flag stops further counting.
            if (time >= 10200f)
            {
                SaveTime(false);
                isUnderAge = true;
            }
        }
    }

    private void OnApplicationQuit()
    {
        SaveTime(true);
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            SaveTime(true);
        }
    }

    private void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            SaveTime(true);
        }
    }

    private void SaveTime(bool isPlay)
    {
        UserData userData = GlobalManager.getUserData();

        userData.CharacterTime = time;

        // Lifecycle saves set the flag according to whether the threshold has been reached. The
        // Update path always sets it to 1.
        if (isPlay)
        {
            if (time >= 10200)
            {
                userData.CharacterPlay = 1;
            }
            else
            {
                userData.CharacterPlay = 0;
            }
        }
        else
        {
            userData.CharacterPlay = 1;
        }

        GlobalManager.saveUserData(userData);
    }
}
