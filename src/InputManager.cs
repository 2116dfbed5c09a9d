/*
 * Turns the two touch buttons and the Horizontal axis into a ramped steering value; each read of
 * HorizontalInput moves touchTimer toward -1, 0 or 1 at speedTimer units per second.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public TouchButton leftButton;
    public TouchButton rightButton;
    public float touchTimer;
    public float speedTimer = 1;

    public Vector3 CurrentInput
    {
        get

        {
            return new Vector3(0, 0, HorizontalInput);
        }
    }

    public float HorizontalInput
    {

        get
        {

            float currentInput = 0;

            // Left wins when both sides are active, and Released counts as no input.
            if (leftButton.CurrentState == ButtonState.PressedDown || leftButton.CurrentState == ButtonState.Held || Input.GetAxisRaw("Horizontal") == -1)
            {
                currentInput = -1;
            }
            else if (rightButton.CurrentState == ButtonState.PressedDown || rightButton.CurrentState == ButtonState.Held || Input.GetAxisRaw("Horizontal") == 1)
            {
                currentInput = 1;
            }

            // Each read advances the ramp, so two reads in one frame ramp twice as fast; with
            // speedTimer 1, a swing from 0 to 1 takes one second.
            touchTimer = Mathf.MoveTowards(touchTimer, currentInput, speedTimer * Time.deltaTime);

            return touchTimer;

        }


    }

    public enum ButtonState
    {
        None,
        PressedDown,
        Released,
        Held,
    }



}
