using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    /// The pad is unplugged in play; a pause and resume (Escape) then shows the touch controls.
    static void UnplugPad(Player player)
    {
        player.Joystick();
        player.Wait(3);
        Start.Press(player, KeyCode.Escape);
        Start.Press(player, KeyCode.Escape, 2);
        Assert.False(LoopHandler.isGamepadConnected);
        Assert.Equal(LoopHandler.INGAME_STATE, LoopHandler.loopMainState);
        Assert.False(LoopHandler.gameInPause);
    }

    static PlayerHandler Ship() { return (PlayerHandler)UnityEngine.Object.FindObjectsOfType(typeof(PlayerHandler)).Single(); }

    /// A game of the mode with the ship in the pose the scene gave it (ClearPlayer's: z 40, turned
    /// about y, so that its local x, which the inputs negate, points left).
    static Player Game(int mode, System.Action<Player> inMenu = null)
    {
        Player player = Start.Game(mode, inMenu);
        Ship().transform.position = new Vector3(0, 0, 40);
        Ship().transform.localEulerAngles = new Vector3(0, 180, 0);
        return player;
    }

    [Fact]
    public void PadAxesSteerTheShip()
    {
        Player player = Game(InGameHandler.ARCADE_MODE);
        Vector3 start = Ship().transform.position;
        player.Axis("MFI-Horizontal", 0.5f);
        player.Axis("MFI-Vertical", 0.5f);
        player.Wait(0.5f);
        Vector3 moved = Ship().transform.position - start;
        Assert.True(moved.x > 4 && moved.y < -4, moved.ToString());
    }

    [Fact]
    public void VirtualStickSteersTheShipOnTouch()
    {
        Player player = Game(InGameHandler.ARCADE_MODE);
        player.TouchScreen = true;
        UnplugPad(player);
        JoystickBase.colliderRadius = 1.5f; // the ring around the knob, as the scene sized it
        Vector3 start = Ship().transform.position;
        for (int i = 0; i < 30; i++) { player.Touch(Screen.width * 0.1f, Screen.height * 0.5f); player.Frame(); }
        Vector3 moved = Ship().transform.position - start;
        Assert.True(moved.x < -2, moved.ToString());
    }

    [Fact]
    public void MouseSteersTheShipInTheEditor()
    {
        Player player = Game(InGameHandler.ARCADE_MODE);
        UnplugPad(player);
        LoopHandler.devicePlatform = LoopHandler.PLATFORM_EDITOR;
        Vector3 start = Ship().transform.position;
        player.Mouse(Screen.width * 0.9f, Screen.height * 0.5f, true);
        player.Wait(0.5f);
        Vector3 moved = Ship().transform.position - start;
        Assert.True(moved.x > 2, moved.ToString());
    }

    [Fact]
    public void TiltSteersTheShipInPanicModeOnATablet()
    {
        Player player = Game(InGameHandler.PANIC_MODE, p => { p.Accelerometer = true; LoopHandler.isTablet = true; });
        Vector3 start = Ship().transform.position;
        player.Acceleration(new Vector3(0.2f, 0, 0));
        player.Wait(0.5f);
        Vector3 moved = Ship().transform.position - start;
        Assert.True(Mathf.Abs(moved.x - 6.25f) < 0.1f, "pad " + moved);
        player.Acceleration(Vector3.zero);
        UnplugPad(player);
        start = Ship().transform.position;
        player.Acceleration(new Vector3(0.2f, 0, 0));
        player.Wait(0.5f);
        moved = Ship().transform.position - start;
        Assert.True(Mathf.Abs(moved.x - 6.25f) < 0.1f, "touch " + moved);
    }
}
