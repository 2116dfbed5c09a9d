using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions, as Unity would generate them from the input actions asset: one
/// Gameplay map with four keyboard actions.
/// </summary>
public class PlayerControls
{
    public GameplayActions Gameplay = new GameplayActions();

    public void Enable()
    {
        Gameplay.acceleration.Enable();
        Gameplay.freinage.Enable();
        Gameplay.freinAMain.Enable();
        Gameplay.switchCamera.Enable();
    }

    public void Disable()
    {
        Gameplay.acceleration.Disable();
        Gameplay.freinage.Disable();
        Gameplay.freinAMain.Disable();
        Gameplay.switchCamera.Disable();
    }

    public class GameplayActions
    {
        public InputAction acceleration = new InputAction("acceleration", "<Keyboard>/x");
        public InputAction freinage = new InputAction("freinage", "<Keyboard>/c");
        public InputAction freinAMain = new InputAction("freinAMain", "<Keyboard>/b");
        public InputAction switchCamera = new InputAction("switchCamera", "<Keyboard>/v");
    }
}
