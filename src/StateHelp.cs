using UnityEngine;

public class StateHelp : MonoBehaviour
{
    public GameObject cameraMenus;
    public GameObject cameraGame;

    private void OnEnable()
    {
        // OnEnable runs each time the help object activates, re-selecting the menu camera.
        cameraMenus.SetActive(true);
        cameraGame.SetActive(false);
    }

    public void NextSlide()
    {
    }
}
