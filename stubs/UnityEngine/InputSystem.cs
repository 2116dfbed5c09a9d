// Stand-in for the Unity engine: the Input System's actions, bound to one keyboard key each.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        internal static List<InputAction> enabledActions = new List<InputAction>();
        public string name;
        string key;

        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public InputAction(string name, string binding)
        {
            this.name = name;
            key = binding.Substring(binding.IndexOf('/') + 1);
        }

        public void Enable()
        {
            if (!enabledActions.Contains(this))
            {
                enabledActions.Add(this);
            }
        }

        public void Disable()
        {
            enabledActions.Remove(this);
        }

        public bool IsPressed()
        {
            return Input.GetKey(key);
        }

        internal static void Fire()
        {
            foreach (InputAction action in enabledActions.ToArray())
            {
                try
                {
                    if (Input.GetKeyDown(action.key))
                    {
                        action.performed?.Invoke(new CallbackContext());
                    }
                    else if (Input.GetKeyUp(action.key))
                    {
                        action.canceled?.Invoke(new CallbackContext());
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e.GetType().Name + ": " + e.Message + " (input action " + action.name + ")");
                }
            }
        }

        /// <summary>
        /// Unlike the Input System's CallbackContext, which carries the phase, control and value,
        /// this one is empty, so callbacks can read nothing from it.
        /// </summary>
        public struct CallbackContext
        {
        }
    }
}
