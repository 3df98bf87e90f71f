/*
 * Wraps Unity's legacy Input axes and buttons into static per-player queries so gameplay scripts
 * never name input axes directly. Each player's stick readings add the joystick and keyboard axes
 * for the same direction and clamp the sum. Triggers are clamped to 0..1, with a 0.2 threshold for
 * a pressed or not-pressed form. Button queries report only the frame a button goes down. Nothing
 * is stored between calls, so each query reads the current frame.
 */
using UnityEngine;

public static class InputManager
{
    #region PLAYER 1

        /// <summary>
        /// Joystick and keyboard add before clamping, so both pushed right (0.8 + 1 = 1.8) still
        /// gives 1, while opposite inputs cancel (0.5 - 1 = -0.5).
        /// </summary>
        public static float Player1LHorizontal()
        {
            float val = 0;

            val += Input.GetAxis("Player 1 LJHorizontal"); // left joystick
            val += Input.GetAxis("Player 1 KHorizontal"); // keyboard

            return Mathf.Clamp(val, -1, 1);
        }

        public static float Player1LVertical()
        {
            float val = 0;

            val += Input.GetAxis("Player 1 LJVertical"); // left joystick
            val += Input.GetAxis("Player 1 KVertical"); // keyboard

            return Mathf.Clamp(val, -1 , 1);
        }

        /// <summary>
        /// The right stick has no keyboard axis, so the clamp only bounds the single joystick
        /// reading.
        /// </summary>
        public static float Player1RHorizontal()
        {
            float val = 0;

            val += Input.GetAxis("Player 1 RJHorizontal"); // right joystick

            return Mathf.Clamp(val, -1 , 1);
        }

        public static float Player1RVertical()
        {
            float val = 0;

            val += Input.GetAxis("Player 1 RJVertical"); // right joystick

            return Mathf.Clamp(val, -1 , 1);
        }

        /// <summary>
        /// Clamped to 0..1, so any negative reading from the trigger axis counts as released.
        /// </summary>
        public static float Player1RTrigger()
        {
            float val = 0;

            val += Input.GetAxis("Player 1 RTrigger");

            return Mathf.Clamp(val, 0 , 1);
        }

         /// <summary>
         /// The test is strict: a reading of 0.2 gives false and 0.25 gives true.
         /// </summary>
         public static bool Player1RTriggerBool()
        {
            if(Player1RTrigger() > 0.2f )
            {
                return true;
            } 

            return false;
        }

        public static float Player1LTrigger()
        {
            float val = 0;

            val += Input.GetAxis("Player 1 LTrigger");

            return Mathf.Clamp(val, 0 , 1);
        }
    #endregion

    #region PLAYER 2

        public static float Player2RTrigger()
        {
            float val = 0;

            val += Input.GetAxis("Player 2 RTrigger");

            return Mathf.Clamp(val, 0 , 1);
        }

         public static bool Player2RTriggerBool()
        {
            if(Player2RTrigger() > 0.2f )
            {
                return true;
            } 

            return false;
        }

        public static float Player2LTrigger()
        {
            float val = 0;

            val += Input.GetAxis("Player 2 LTrigger");

            return Mathf.Clamp(val, 0 , 1);
        }
    #endregion

    #region BUTTONS

        /// <summary>
        /// GetButtonDown is true only in the frame the button is pressed, so holding A does not
        /// repeat; callers must poll every frame, as in Update, to catch it.
        /// </summary>
        public static bool Player1AButton()
        {
            return Input.GetButtonDown("Player 1 AButton");
        }

        public static bool Player1BButton()
        {
            return Input.GetButtonDown("Player 1 BButton");
        }

        public static bool Player1XButton()
        {
            return Input.GetButtonDown("Player 1 XButton");
        }

        public static bool Player1YButton()
        {
            return Input.GetButtonDown("Player 1 YButton");
        }

        public static bool Player1LBButton()
        {
            return Input.GetButtonDown("Player 1 LB");
        }

        public static bool Player1StartButton()
        {
            return Input.GetButtonDown("Player 1 Start");
        }

        public static bool Player1BackButton()
        {
            return Input.GetButtonDown("Player 1 Back");
        }

         /// <summary>
         /// True on the frame either the pad's A button or the keyboard interact button goes down.
         /// </summary>
         public static bool Player1Interaction()
        {
            return (Player1AButton() || Input.GetButtonDown("Player 1 KInteract"));
        }

        public static bool Submit()
        {
            return Input.GetButtonDown("Submit");
        }
    #endregion

    /// <summary>
    /// Uses the keyboard axis names as buttons, so it is true only in the frame one of their mapped
    /// keys goes down, not while a key is held.
    /// </summary>
    public static bool Player2ArrowKeyPressed()
    {
        return (Input.GetButtonDown("Player 2 KHorizontal") ||
                Input.GetButtonDown("Player 2 KVertical"));
    }

    /// <summary>
    /// Reads the arrow key directly rather than an input axis, so remapping the Player 2 keyboard
    /// axes does not change it.
    /// </summary>
    public static bool Player2ArrowUp()
    {
        return Input.GetKeyDown(KeyCode.UpArrow);
    }

    public static bool Player2ArrowDown()
    {
        return Input.GetKeyDown(KeyCode.DownArrow);
    }

    public static bool Player2ArrowLeft()
    {
        return Input.GetKeyDown(KeyCode.LeftArrow);
    }
    
    public static bool Player2ArrowRight()
    {
        return Input.GetKeyDown(KeyCode.RightArrow);
    }

    /// <summary>
    /// Same sum-then-clamp as Player 1, here on the Player 2 joystick and keyboard axes.
    /// </summary>
    public static float Player2LHorizontal()
        {
            float val = 0;

            val += Input.GetAxis("Player 2 LJHorizontal"); // left joystick
            val += Input.GetAxis("Player 2 KHorizontal"); // keyboard

            return Mathf.Clamp(val, -1 , 1);
        }

        public static float Player2LVertical()
        {
            float val = 0;

            val += Input.GetAxis("Player 2 LJVertical"); // left joystick
            val += Input.GetAxis("Player 2 KVertical"); // keyboard

            return Mathf.Clamp(val, -1 , 1);
        }

        public static float Player2RHorizontal()
        {
            float val = 0;

            val += Input.GetAxis("Player 2 RJHorizontal"); // right joystick

            return Mathf.Clamp(val, -1 , 1);
        }

        public static float Player2RVertical()
        {
            float val = 0;

            val += Input.GetAxis("Player 2 RJVertical"); // right joystick

            return Mathf.Clamp(val, -1 , 1);
        }

    public static bool Player2AButton()
    {
        return Input.GetButtonDown("Player 2 AButton");
    }

    public static bool Player2BButton()
    {
        return Input.GetButtonDown("Player 2 BButton");
    }

    public static bool Player2XButton()
    {
        return Input.GetButtonDown("Player 2 XButton");
    }

    public static bool Player2YButton()
    {
        return Input.GetButtonDown("Player 2 YButton");
    }

    public static bool Player2LBButton()
    {
        return Input.GetButtonDown("Player 2 LB");
    }

    public static bool Player2StartButton()
    {
        return Input.GetButtonDown("Player 2 Start");
    }

    public static bool Player2BackButton()
    {
        return Input.GetButtonDown("Player 2 Back");
    }

    /// <summary>
    /// The || chain stops at the first button found down; since each check only reads this frame's
    /// state, skipping the rest changes nothing.
    /// </summary>
    public static bool Player2ButtonPressed()
    {
        return( Player2AButton() || Player2BButton() || Player2XButton() || Player2YButton());
    }
}
