using System.Linq;
using UnityEngine;

// Tests that start from the example's scenes, stepped through the stand-in.
public abstract class SceneWorld : World
{
    protected static void ToMenu()
    {
        Scenes.Register();
        EngineHost.LoadScene(0);
        EngineHost.Run(3);
    }

    protected static void ToLevel()
    {
        ToMenu();
        Object.FindObjectOfType<MenuManager>().onStartPressed();
        Frames(2);
    }

    // Holds an axis for one frame, then lets go for one.
    protected static void Tilt(int player, string axis, float value)
    {
        Rewired.ReInput.players.GetPlayer(player).SetAxis(axis, value);
        Frames(1);
        Rewired.ReInput.players.GetPlayer(player).SetAxis(axis, 0);
        Frames(1);
    }

    protected static T Named<T>(string name) where T : Component
    {
        return Object.FindObjectsOfType<T>().First(c => c.name == name);
    }
}
