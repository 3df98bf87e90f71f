/*
 * Moves a 2D player from Player 1's left stick unless the GameLogics stop flag is set or the start
 * animation is running; pressing interact inside a Trigger collider sets that flag and, for the
 * computer, loads its menu scene on top.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    private Rigidbody2D rb2D;

    public GameObject eventSystem;

    public Animator animator;

    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        rb2D = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameObject.FindGameObjectWithTag("Game").GetComponent<GameLogics>().GetStopPlayer() && !AnimatorIsPlaying("PlayerStartAnimation"))
        {
            Vector2 position = rb2D.transform.position;
            // Scaling by deltaTime keeps speed in units per second: speed 5 at 0.02 s per frame
            // and full input moves 0.1 units.
            position.x += InputManager.Player1LHorizontal() * Time.deltaTime * speed;
            position.y += InputManager.Player1LVertical() * Time.deltaTime * speed;

            rb2D.MovePosition(position);
        }
        
    }

    private void OnTriggerStay2D(Collider2D c)
    {
        if (c.tag == "Trigger")
        {
            if (!GameObject.FindGameObjectWithTag("Game").GetComponent<GameLogics>().GetStopPlayer())
            {
                if (InputManager.Player1Interaction())
                {
                    GameObject.FindGameObjectWithTag("Game").GetComponent<GameLogics>().SetStopPlayer(true);
                    if (c.transform.parent.name == "Computer")
                    {
                        eventSystem.SetActive(false);
                        SceneManager.LoadScene("Computer_Menu_Scene", LoadSceneMode.Additive);
                    }
                }
            }
        }
    }

    private bool AnimatorIsPlaying()
    {
        // Normalized time under 1 means the first pass of the current layer-0 state has not
        // finished; 1 or more means a full cycle has played.
        return animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1;
    }

    private bool AnimatorIsPlaying(string stateName)
    {
        return AnimatorIsPlaying() && animator.GetCurrentAnimatorStateInfo(0).IsName(stateName);
    }

}
