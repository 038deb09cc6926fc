/*
 * Loads the scene named Game when loadScene is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadGame : MonoBehaviour
{
    private void loadScene()
    {
        SceneManager.LoadScene("Game");
    }
}
