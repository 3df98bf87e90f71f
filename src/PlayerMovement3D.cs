/*
 * Drives the 3D player from Player 1's left stick relative to its parent's facing and handles
 * Trigger-tagged objects. OnTriggerEnter remembers one object's root at a time and attaches a copy
 * of the interactable prefab to it. Update acts on that root by name when Interaction is pressed,
 * and OnTriggerExit forgets the root and destroys the copy. The GameLogics stop flag gates both
 * movement and interaction.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class PlayerMovement3D : MonoBehaviour
{
    public GameObject interactable;
    public GameObject eventSystem;

    public float speed;
    private Rigidbody rb;

    private GameObject game;
    private GameObject interactingItem;
    private Animator parentAnimator;
    private Animator animator;

    private int petRockCount;
    public int maxPetCount;

    private bool animationNotDone;
    private bool activeMission;

    // Start is called before the first frame update
    void Start()
    {
        animationNotDone = true;
        petRockCount = 0;

        rb = GetComponent<Rigidbody>();
        game = GameObject.FindGameObjectWithTag("Game");
        parentAnimator = transform.parent.GetComponent<Animator>();
        animator = GetComponent<Animator>();
        // An active child 3 on the phone at start counts as an unread mission; interacting with
        // the phone clears this.
        activeMission = GameObject.Find("Phone").transform.GetChild(3).gameObject.active;
        animator.SetBool("IsWalking", false);
    }

    // Update is called once per frame
    void Update()
    {
        if (!game.GetComponent<GameLogics>().GetStopPlayer())
        {
            
            Vector3 Position = rb.transform.position;
            // Steps along the parent's right and forward axes, not world axes, so controls follow
            // the parent's rotation.
            Position += rb.transform.parent.right * InputManager.Player1LHorizontal() * Time.deltaTime * speed;
            Position += rb.transform.parent.forward * InputManager.Player1LVertical() * Time.deltaTime * speed;

            if (InputManager.Player1LHorizontal() == 0 && InputManager.Player1LVertical() == 0)
            {
                animator.SetBool("IsWalking", false);
            }
            else
            {
                animator.SetBool("IsWalking", true);
            }
            // Faces the step target before moving to it, so the model turns toward the input
            // direction.
            transform.LookAt(Position);
            rb.MovePosition(Position);


            if (interactingItem != null)
            {
                if (InputManager.Player1Interaction())
                {
                    // Every interaction stops the player first; the tablet is released by the else
                    // branch below, other cases need GameLogics.OffDialogue or
                    // SetStopPlayer(false) to free movement.
                    game.GetComponent<GameLogics>().SetStopPlayer(true);

                    if(interactingItem.transform.root.name == "Computer Chair")
                    {
                        SceneManager.LoadScene("Computer_Menu_Scene", LoadSceneMode.Additive);
                        SceneManager.SetActiveScene(SceneManager.GetSceneByName("Computer_Menu_Scene"));
                    } 
                    else if (interactingItem.transform.root.name == "Phone")
                    {
                        activeMission = false;
                        interactingItem.transform.root.GetComponent<Phone>().ChangeImage(true);
                        interactingItem.transform.root.GetComponent<DialogueTrigger>().TriggerDialogue();
                    }
                    else if (interactingItem.transform.root.name == "Tablet")
                    {
                        interactingItem.transform.root.GetComponent<Animator>().SetBool("IsInteracting", true);
                        interactingItem.transform.root.GetComponent<Tablet>().ChangeImage(true);
                    }
                    else
                    {
                        interactingItem.transform.root.GetComponent<DialogueTrigger>().TriggerDialogue();
                    }
                }
            }
        }
        else
        {
            // While stopped, only the tablet can be left by pressing Interaction again, which
            // frees movement and ends its IsInteracting animation.
            if (InputManager.Player1Interaction() && interactingItem.transform.root.name == "Tablet"){
                game.GetComponent<GameLogics>().SetStopPlayer(false);
                interactingItem.transform.root.GetComponent<Animator>().SetBool("IsInteracting", false);
                }
        }
    }

    public void SetPlayerPosAtComp()
    {
        GameObject.Find("Door Hinge").GetComponent<Animator>().enabled = false;
        transform.parent.position = new Vector3(3.11f, -1.9f, 10.51f);
        
    }

    private void OnTriggerEnter(Collider c)
    {
        // Only one item is tracked at a time; entering a second trigger while one is held is
        // ignored until OnTriggerExit clears it.
        if (interactingItem == null)
        {
            if (c.tag == "Trigger")
            {
                interactingItem = c.transform.root.gameObject;

                if(c.transform.root.name != "Door Hinge")
                {
                    Vector3 placement = c.transform.root.position;
                    GameObject instant = Instantiate(interactable, placement, Quaternion.identity);
                    // Parenting the copy to the root makes it the root's last child, which is the
                    // one OnTriggerExit destroys.
                    instant.transform.SetParent(c.transform.root);
                }

            }
        }   
    }

    private void OnTriggerStay(Collider c)
    {   
        if (c.tag == "Trigger")
        {
            if(c.transform.root.name == "Phone")
            {
                if (activeMission)
                {
                    // During an active mission the phone's child 3 is hidden on every physics step
                    // the player stays inside its trigger, and shown again on exit.
                    c.transform.root.GetChild(3).gameObject.SetActive(false);
                }
            }
        }   
    }

    private void OnTriggerExit(Collider c)
    {
        if (c.tag == "Trigger")
        {
            if (c.transform.root.gameObject == interactingItem)
            {
                if(c.transform.root.name == "Phone")
                {
                    if (activeMission)
                    {
                        c.transform.root.GetChild(3).gameObject.SetActive(true);
                    }
                    
                }

                interactingItem = null;

                if(c.transform.root.name != "Door Hinge")
                {
                    // Destroys the root's last child, expected to be the copy added on enter; the
                    // door hinge got none, so it is skipped.
                    Destroy(c.transform.root.GetChild(c.transform.root.childCount -1).gameObject);
                }
            

            }
        }
    }

    private void OnCollisionEnter(Collision c)
    {
    }

    public void PettedRock()
    {
        // Increments then clamps, so with maxPetCount 3 a fourth pet leaves the count at 3.
        petRockCount = Mathf.Clamp(petRockCount += 1, 0 , maxPetCount);
    }

    public int GetPetRockCount()
    {
        return petRockCount;
    }

    private bool AnimatorIsPlaying()
    {
        return parentAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1;
    }

    private bool AnimatorIsPlaying(string stateName)
    {
        return AnimatorIsPlaying() && parentAnimator.GetCurrentAnimatorStateInfo(0).IsName(stateName);
    }
}
