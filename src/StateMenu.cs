using UnityEngine;

public class StateMenu : MonoBehaviour
{
    // Les caméras du jeu, des Menus
    public GameObject cameraMenus;
    public GameObject cameraGame;

    /// <summary>
    /// Entering the menu swaps cameras back from the game view.
    /// </summary>
    void OnEnable()
    {
        // On active la caméra des Menus
        cameraMenus.SetActive(true);
        cameraGame.SetActive(false);
    }
}
