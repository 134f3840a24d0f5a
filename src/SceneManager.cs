/// <summary>
/// The game's scene changes, by build index.
/// </summary>
public class SceneManager : Singleton<SceneManager>
{
    public void changeScene(int index)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(index);
    }
}
