/*
 * Confirmation box: a true result passed to ImplementResult deletes the maze through sblp's
 * mazeData, while false does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefinitionBoxPanel : MonoBehaviour
{
    public Text information;
    public SelfBuiltLabyrinthPanel sblp;

    public void ShowPanel(){
        this.gameObject.SetActive(true);
    }

    public void ImplementResult(bool isResult){
        if(isResult){
            sblp.mazeData.ButtonDeleteMaze();
        }
    }
    public void ClosePanel(){
        this.gameObject.SetActive(false);
    }
}
