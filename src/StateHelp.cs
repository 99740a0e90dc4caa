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

    // Le bouton Suivant : l'écran suivant, et le menu après le score
    public void NextSlide()
    {
        // Le bouton peut être sur un écran pas encore affiché, sans Awake : on prend le singleton
        var stateMachine = StateMachine.instance;
        if (stateMachine.state < State.GAME)
            stateMachine.SetState(stateMachine.state + 1);
        else if (stateMachine.state > State.GAME)
            stateMachine.SetState(State.MENU);
    }
}
