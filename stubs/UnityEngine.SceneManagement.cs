// Stand-in for Unity's scenes: LoadScene ends the open scene; the host lays out the next.
using System.Linq;

namespace UnityEngine.SceneManagement;

public record struct Scene(string name);

public static class SceneManager
{
    static Scene active;

    public static Scene GetActiveScene() => active;

    public static void LoadScene(string sceneName)
    {
        // Immediate here; Unity loads in the next frame.
        foreach (GameObject go in GameObject.all.Where(g => !g.kept).ToList())
            Object.Destroy(go);
        active = new Scene(sceneName);
    }
}
