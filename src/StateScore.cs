using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StateScore : MonoBehaviour
{
    // Notre texte pour les scores
    public Text textScore;

    // La state machine pour avoir accès au score du joueur
    private StateMachine stateMachine;

    void Awake()
    {
        stateMachine = StateMachine.instance;
    }

    void Start()
    {

    }

    void Update()
    {
       
    }

    void OnEnable()
    {
        // On recupère le score en fonction du temps passé et des HP restant au joueur à la fin du jeu
        stateMachine.score = Mathf.RoundToInt(stateMachine.timeInGame * 100 + stateMachine.nbHealth * 10);
        // On affiche notre texte avec notre score trouver auparavant
        textScore.text = "Score " + stateMachine.score.ToString();
    }
}
