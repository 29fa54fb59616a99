/*
 * While Escape is held, each frame asks for a quit confirmation panel. Confirming calls
 * Application.Quit and cancelling does nothing.
 */
using RangerGame;
using UnityEngine;

public class GameExit : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            TipsUtils.ShowConifrmPanel(GameData.getText("365"), () =>
            {
                Application.Quit();

            }, () =>
            {

            });
        }

       
    }
}
