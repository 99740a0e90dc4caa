using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HP image changes every frame from the shared health value; values outside 0 to 5 keep the
/// last sprite.
/// </summary>
public class LifePointRender : MonoBehaviour
{
    // Tous les sprites pour la vie
    public Sprite sprite0;
    public Sprite sprite1;
    public Sprite sprite2;
    public Sprite sprite3;
    public Sprite sprite4;
    public Sprite sprite5;

    // Notre image qui se met à jour
    public Image healthImage;

    // La state machine pour accèder aux HP du joueur
    private StateMachine stateMachine;

    void Awake()
    {
        stateMachine = StateMachine.instance;
    }

    // On met à jour l'image en fonction des HP du joueur
    void Update()
    {
        switch (stateMachine.nbHealth)
        {
            case 5:
                healthImage.sprite = sprite5;
                break;
            case 4:
                healthImage.sprite = sprite4;
                break;
            case 3:
                healthImage.sprite = sprite3;
                break;
            case 2:
                healthImage.sprite = sprite2;
                break;
            case 1:
                healthImage.sprite = sprite1;
                break;
            case 0:
                healthImage.sprite = sprite0;
                break;
        }
    }

    void OnEnable()
    {
        // On enable it shows four lives although health starts at 5; Update replaces it the next
        // frame.
        healthImage.sprite = sprite4;
    }
}
