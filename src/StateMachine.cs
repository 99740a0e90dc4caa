using UnityEngine;

public enum State { 
	MENU, 
	HELP1,
	HELP2,
	HELP3, 
	GAME, 
	WIN, 
	LOSE 
}

/// <summary>
/// Any script reading instance must wait until this Awake has run; a second StateMachine would
/// overwrite it.
/// </summary>
public class StateMachine : MonoBehaviour {

	// Notre identifiant de notre state machine
    public static StateMachine instance;

    void Awake(){
    	instance = this;
    }

    // SceneGame
    public GameObject MenuCamera;
    public GameObject Help1;
    public GameObject Help2;
    public GameObject Help3;
    public GameObject GameCamera;
    public GameObject WinCamera;
    public GameObject LoseCamera;

    // Game

    // Tous les prefabs que l'on va intancier durant le jeu
    public GameObject[] SpawnEnnemy;
    public int nbrSpawEnnemy;

    public GameObject[] SpawnHeros;
    public int nbrSpawHeros;

    public GameObject fallingNuts;
    public GameObject BallPrefab;
    public GameObject PigeonPrefab;
    public GameObject CatPrefab;
    public GameObject NutPrefab;
    // Le nombre de vie du joueur
    public int nbHealth = 5;
    // Un timer pour connaitre la durée de survie
    public float timeInGame = 0;
    // Notre score en fonction du temps passé et de nos lifes points
    public int score = 0;


    // Notre state actuel est au départ MENU
    public State state = State.MENU;

    // Notre fonction qui permet de set un State
    public void SetState(State newState){
    	// On quitte le dernier State
    	ExitState(state);

    	// On rentre dans le nouveau State
    	state = newState;
    	// Exit runs before Enter, so Enter's activations win over anything Exit switched on.
    	EnterState(state);
    }

    // Quand on rentre dans un State on défini les bonnes caméra comme active
    void EnterState(State state){
    	if(state == State.MENU){
    		MenuCamera.SetActive(true);
            GameCamera.SetActive(false);
		} 
		else if(state == State.HELP1){
    		MenuCamera.SetActive(false);
            GameCamera.SetActive(false);
            Help1.SetActive(true);
		} 
		else if(state == State.HELP2){
    		MenuCamera.SetActive(false);
            GameCamera.SetActive(false);
            Help1.SetActive(false);
            Help2.SetActive(true);
		}
        else if(state == State.HELP3){
            MenuCamera.SetActive(false);
            GameCamera.SetActive(false);
            Help2.SetActive(false);
            Help3.SetActive(true);
        }
		else if(state == State.GAME){
    		MenuCamera.SetActive(false);
            Help3.SetActive(false);
    		GameCamera.SetActive(true);
            // Les HP et le temps repartent à chaque partie : l'écran de score a lu ceux de la partie d'avant
            nbHealth = 5;
            timeInGame = 0;
		} 
		else if(state == State.WIN){
            GameCamera.SetActive(false);
            WinCamera.SetActive(true);
		}
        else if(state == State.LOSE){
            GameCamera.SetActive(false);
            LoseCamera.SetActive(true);
        }
    }

    // Quand on quitte un State on utilise tous nos identifiants pour les mettres à nouveau en bonne position
    void ExitState(State state){
    	if(state == State.MENU){
    		MenuCamera.SetActive(false);
            // Each Exit also pre-activates the next screen in the fixed MENU, HELP1, HELP2, HELP3,
            // GAME order.
            Help1.SetActive(true);
		} 
		else if(state == State.HELP1){
            Help1.SetActive(false);
		    Help2.SetActive(true);
		}
        else if(state == State.HELP2){
            Help2.SetActive(false);
            Help3.SetActive(true);
        }
		else if(state == State.HELP3){
            Help3.SetActive(false);
            GameCamera.SetActive(true);
		} 
		else if(state == State.GAME){
		    GameCamera.SetActive(false);
		    GameObject[] objects = GameObject.FindGameObjectsWithTag("Bullet");
            foreach (GameObject o in objects) Destroy(o);
            objects = GameObject.FindGameObjectsWithTag("Cat");
            foreach (GameObject o in objects) Destroy(o);
            objects = GameObject.FindGameObjectsWithTag("Nuts");
            foreach (GameObject o in objects) Destroy(o);
            objects = GameObject.FindGameObjectsWithTag("Pigeon");
            foreach (GameObject o in objects) Destroy(o);
            // Camera.main is read while GameCamera was just deactivated, so it resolves to
            // whichever tagged camera is still active.
            var mainCamera = Camera.main;
            mainCamera.transform.position = new Vector3(0,1.5f,0);
            mainCamera.transform.rotation = Quaternion.identity;
		} 
		else if(state == State.WIN){
            WinCamera.SetActive(false);
            MenuCamera.SetActive(true);
		}
        else if(state == State.LOSE){
            LoseCamera.SetActive(false);
            MenuCamera.SetActive(true);
        }
    }
}
