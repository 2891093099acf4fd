/// <summary>
/// Records the current scene type and moves the previous current one into previousScene on each
/// change.
/// </summary>
public class SceneInfo
{
    public static SceneType previousScene { get; private set; }
    public static SceneType currentScene { get; private set; }

    public static void CurrentScene(SceneType _type)
    {
        previousScene = currentScene;
        currentScene = _type;
    }
}
