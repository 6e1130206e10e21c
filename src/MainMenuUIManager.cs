using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;

public class MainMenuUIManager : MonoBehaviour
{
    private void Start()
    {
    }

    public void Play()
    {
        // Calls the project's own SceneManager singleton, not Unity's SceneManagement class, to
        // load the game scene.
        SceneManager.Instance.LoadScene(SceneManager.Scenes.game, false);
    }


    private void Update()
    {
    }
}
