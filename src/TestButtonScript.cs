/*
 * ToggleTimer flips timerIsOn on the SurvivalTimer of the object named Timer, found once in Start,
 * so the timer counts between alternate calls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TestButtonScript : MonoBehaviour
{
    SurvivalTimer timer;
    // Start is called before the first frame update
    void Start()
    {
        timer = GameObject.Find("Timer").GetComponent<SurvivalTimer>();
    }
    
    public void ToggleTimer()
    {
        if (timer.timerIsOn == false)
        {
            timer.timerIsOn = true;
        }
        else if (timer.timerIsOn == true)
        {
            timer.timerIsOn = false;
        }
    }
    
}
