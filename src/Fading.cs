/*
 * Plays a fade clip on this object's Animator and shows the starting scene object on StartGame or
 * hides it on EndGame.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine;

public class Fading : MonoBehaviour
{
    public GameObject startingScene;

    public void StartGame()
    {
        this.GetComponent<Animator>().Play("FadeToNothing");
        startingScene.SetActive(true);
    }

    public void EndGame()
    {
        this.GetComponent<Animator>().Play("FadeToBlack");
        startingScene.SetActive(false);
    }
}
