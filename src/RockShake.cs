/*
 * Drives a rock's shake animation from player 2's button presses, playing it faster the more
 * recently the player has pressed. A press counter starting at -1 rises by one per press and falls
 * by one each timeToDecrease seconds without a press, and the animator speed is derived from it.
 */
using UnityEngine;

public class RockShake : MonoBehaviour
{
    private DataTransfer dt;
    private Animator animator;
    private float buttonpressed;
    private float timer;
    private float speed;
    private float acceleration;

    public float timeToDecrease;
    // Start is called before the first frame update
    void Start()
    {
        dt = GameObject.FindGameObjectWithTag("Data Transfer").GetComponent<DataTransfer>();
        animator = GetComponent<Animator>();
        buttonpressed = -1;
        timer = 0;

        // An unset inspector value of zero falls back to 0.8 seconds per decay step.
        if (timeToDecrease == 0)
        {
            timeToDecrease = 0.8f;
        }
        acceleration = 0.1f;
    }

    // Update is called once per frame
    void Update()
    {
        if(dt.GetPlayer2Connected())
        {
            if (InputManager.Player2AButton() || InputManager.Player2ArrowDown() || InputManager.Player2YButton() || InputManager.Player2ArrowUp())
            {
                buttonpressed = Mathf.Clamp(buttonpressed + 1, -1, 20);
                timer = timeToDecrease;
                animator.Play("Rock_Shake", -1, 0f);
                // buttonpressed is a float, so the division keeps fractions: after five presses
                // from -1 it is 4 and the speed is 1.4.
                animator.speed = 1 + buttonpressed / 10;
            }

            if (InputManager.Player2XButton() || InputManager.Player2ArrowLeft() || InputManager.Player2BButton() || InputManager.Player2ArrowRight())
            {
                buttonpressed = Mathf.Clamp(buttonpressed + 1, -1, 20);
                timer = timeToDecrease;
                animator.Play("Rock_ShakeX", -1, 0f);
                animator.speed = 1 + buttonpressed / 10;

            }

            if(buttonpressed > -1)
            {
                timer -= Time.deltaTime;

                if(timer < 0)
                {
                    timer = timeToDecrease;
                    // The upper clamp here is 10, not 20, so a count of 20 decays straight to 10.
                    buttonpressed = Mathf.Clamp(buttonpressed - 1, -1, 10);
                }
            }
        }      
    }

    private bool AnimatorIsPlaying()
    {
        return animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1;
    }

    private bool AnimatorIsPlaying(string stateName)
    {
        return AnimatorIsPlaying() && animator.GetCurrentAnimatorStateInfo(0).IsName(stateName);
    }
}
