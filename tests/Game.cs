using UnityEngine;

// Starts the game's scenes as the example builds them, and plays them through the stand-in's loop.
public static class Game
{
    public static void Load(int scene)
    {
        Engine.Reset();
        // A fixed seed makes random choices, such as the boss's attack, repeat from run to run.
        Random.InitState(1);
        Scenes.Register();
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    public static GameObject Hero => GameObject.Find("Hero");
    public static Hero_Data HeroData => Hero.GetComponent<Hero_Data>();
    public static System_Data System => GameObject.Find("UI").GetComponent<System_Data>();

    public static T Get<T>(string path) => Program.Find(path).GetComponent<T>();

    public static void Place(string path, float x, float y = 0)
    {
        Program.Find(path).transform.position = new Vector3(x, y, 0);
        // One frame lets physics and triggers react to the new position before the caller asserts.
        Engine.Frame();
    }

    public static void Hold(KeyCode key, float seconds)
    {
        Engine.KeyDown(key);
        Engine.Run(seconds);
        Engine.KeyUp(key);
        Engine.Frame();
    }

    // Runs frames until done, at most that many seconds.
    public static void Until(System.Func<bool> done, float seconds = 5)
    {
        // The check comes before each frame, so a condition already true runs no frame. The
        // default allows 5 / FrameTime frames.
        for (int i = 0; i < seconds / Engine.FrameTime && !done(); i++) Engine.Frame();
    }

    /// <summary>
    /// Held for one frame time: down in one frame, up in the next.
    /// </summary>
    public static void Press(KeyCode key) => Hold(key, Engine.FrameTime);

    // What an animation clip's event would do: the state goes back to targetState.
    public static void ClipEnds(string model, int targetState = 0)
    {
        Program.Find(model).SendMessage("ChangeState", targetState);
        Engine.Frame();
    }

    // The hero stands this far left of an enemy, facing it; the enemy stands still and does not strike back.
    public static Enemy_Data Facing(string enemy, float distance = 1)
    {
        var data = Get<Enemy_Data>(enemy);
        data.CanAttack = false;
        // Stops any drift so the distance stays as placed.
        data.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Place("Hero", Program.Find(enemy).transform.position.x - distance);
        return data;
    }
}
