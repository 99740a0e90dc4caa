using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Active only during GAME; OnEnable reseeds spawns and the camera each time the state is entered.
/// </summary>
public class StateGame : MonoBehaviour
{
    // Les caméras du jeu, des Menus
    public GameObject cameraGame;
    public GameObject cameraMenus;

    // Notre state machine que notre identifiant à l'état Game
    private StateMachine stateMachine;

    // Le temps avant l'apparition d'un ennemi
    private float nextAlarm = -1;

    void Awake()
    {
        stateMachine = StateMachine.instance;
    }

    void Update()
    {
        // On met à jour le temps écouler à chaque frame 
        stateMachine.timeInGame += Time.deltaTime;

        // Si on à surviver le temps imparti c'est un WIN
        if (stateMachine.timeInGame > 150) 
        {
            // The win check comes first, so reaching the limit on the same frame as zero health
            // counts as a win.
            stateMachine.SetState(State.WIN);
        }
        // Sinon si le joueur a 0 HP alors c'est un LOSE
        else if (stateMachine.nbHealth <= 0)
        {
            stateMachine.SetState(State.LOSE);
        }

        // Si le temps de l'alaram est supérieur à 0 et que le temps écouler depuis le début du jeu dépasse le temps de l'alarm 
        if(nextAlarm > 0 && Time.time > nextAlarm)
        {
            // On fait apparaître un ennemi
            PopEnnemy();
            // On resette l'alarm
            nextAlarm = Time.time + Random.Range(3.0f, 7f);
        }
    }

    // Fonction pour faire apparaître l'ennemi
    void PopEnnemy()
    {
        // On regarde aléatoirement si l'ennemi est un chat ou un pigeon
        switch (Random.Range(0, 2))
        {
            // Random.Range with ints excludes the maximum, so 0 and 1 are equally likely;
            // nbrSpawEnnemy must not exceed the found spawns.
            case 0:
                Instantiate(stateMachine.CatPrefab, stateMachine.SpawnEnnemy[Random.Range(0, stateMachine.nbrSpawEnnemy)].transform.position + new Vector3(0, 0.5f, 0), Quaternion.Euler(0, 45, 0));
                break;
            case 1:
                // Pigeons spawn 3 units up, cats 0.5, matching that only cats have their height
                // movement zeroed.
                Instantiate(stateMachine.PigeonPrefab, stateMachine.SpawnEnnemy[Random.Range(0, stateMachine.nbrSpawEnnemy)].transform.position + new Vector3(0, 3f, 0), Quaternion.Euler(0, 45, 0));
                break;
        }
    }

    void OnEnable()
    {
        // L'alarm apparait entre 15 et 16 secondes
        nextAlarm = Time.time + Random.Range(15f, 16);
        // On cherche les positions d'apparition des heros et des ennemies
        stateMachine.SpawnEnnemy = GameObject.FindGameObjectsWithTag("Spawn");
        // nbrSpawHeros is set separately and must not exceed the number of SpawnHeros found, or
        // indexing throws.
        stateMachine.SpawnHeros = GameObject.FindGameObjectsWithTag("SpawnHeros");
        // On active la caméra du jeu
        cameraGame.SetActive(true);
        cameraMenus.SetActive(false);
        // On déplace notre caméra à une position aléatoire pour le jeu
        cameraGame.transform.position =  stateMachine.SpawnHeros[Random.Range(0, stateMachine.nbrSpawHeros)].transform.position + new Vector3(0, 1, 0);
    }
}
