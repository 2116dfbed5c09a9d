/*
 * Tracks a press flag set by PressDown and Release and turns it into a per-frame ButtonState that
 * InputManager reads.
 */
using UnityEngine;

public class TouchButton : MonoBehaviour
{
    private bool pressedDown;
    private bool pressedLastFrame;
    public InputManager.ButtonState CurrentState;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (pressedDown)

        {
            if (pressedLastFrame)
            {
                CurrentState = InputManager.ButtonState.Held;
            }
            else
            {
                CurrentState = InputManager.ButtonState.PressedDown;
            }
        
        }
        else
        {
            if (pressedLastFrame)
            {
                CurrentState = InputManager.ButtonState.Released;
            }
            else
            {
                CurrentState = InputManager.ButtonState.None;
            }

        }
    }

    private void LateUpdate()
    {
        // Runs after every Update, so the state Update computed holds for the whole frame: a press
        // shows PressedDown for one frame, then Held, and a release shows Released once, then
        // None.
        pressedLastFrame = pressedDown;
    }

    public void PressDown()
    {
        pressedDown = true;
    }

    public void Release()
    {
        pressedDown = false;
    }
}
