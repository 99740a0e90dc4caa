using UnityEngine;

public class Ennemy : MonoBehaviour
{
    // On défini la cible 
    private GameObject target;
    // Le transform de la position de retour
    private Transform denEnnemy;
    // Le prefab de mon ennemi
    private GameObject myEnnemy;

    // On défini les musiques pour chaque ennemi
    public AudioClip audioCatHit;
    public AudioClip audioPigeonHit;
    // Notre source audio
    public AudioSource audioSource;

    // On défini la state machine pour avoir accès à tous les prefabs
    private StateMachine stateMachine;

    // Booléan pour savoir si la cible à volé
    private bool isStealing = false;

    // Booléan pour savoir si il est mort
    private bool isDead = false;

    /// <summary>
    /// Start runs after every Awake, so the Player and DenEnnemyPosition objects must exist by then
    /// or Update throws.
    /// </summary>
    void Start()
    {
        myEnnemy = this.gameObject;
        // La cible est le joueur
        target = GameObject.FindGameObjectWithTag("Player");
        // La position de la maison de l'ennemi
        denEnnemy = GameObject.Find("DenEnnemyPosition").transform;
    }

    /// <summary>
    /// Taking the singleton in Awake relies on StateMachine.Awake having run first; otherwise this
    /// stays null.
    /// </summary>
    void Awake()
    {
        stateMachine = StateMachine.instance;
    }

    // Setup de l'IA
    void Update()
    {
        // Si il y a des noisettes à voler on les vole
        if (stateMachine.fallingNuts != null)
        {
            // A dropped nut only diverts enemies within 5 units; farther ones keep their current
            // target.
            var distFallingNut = Vector3.Distance(myEnnemy.transform.position, stateMachine.fallingNuts.transform.position);
            if(distFallingNut <= 5f)
            {
                target = stateMachine.fallingNuts;
            }
        }
        // Sinon le joueur est la cible
        else
        {
            // With no dropped nut the target resets to the player every frame, so it is always
            // non-null here unless the tag is missing.
            target = GameObject.FindGameObjectWithTag("Player");
        }
        // On récupère la distance entre les deux
        float dist = Vector3.Distance(myEnnemy.transform.position, target.transform.position);
        // Si on est assez proche on commence à le voler
        if(dist <= 1f) isStealing = true;
        // Sinon on avance
        if (isStealing)
        {
            // Once isStealing is set it never clears, so the enemy heads for the den even if the
            // target moves away.
            Steal(); 
        }
        else
        {
            Move(); 
        }
        // Si il est mort, on le supprime
        if (isDead)
        {
            Died();
        }
    }

    // Pour avancer
    void Move()
    {
        if(target != null)
        {
            //Get the direction
            var dir = (myEnnemy.transform.position - target.transform.position).normalized;
            if (myEnnemy.tag == "Cat")
            {
                // Le chat ne peut pas aller en l'air
                dir.y = 0;
            }
            // On avance vers la cible
            transform.Translate(-dir * 2.5f * Time.deltaTime, Space.World);
        }
    }

    // Pour voler
    void Steal()
    {
        // Si on as pas encore de noisettes
        if (transform.childCount == 1)
        {
            // GetComponentInChildren includes the object itself, so this checks the root's tag;
            // childCount 1 means the model only, no nut yet.
            if (transform.GetComponentInChildren<Transform>().tag != "Nuts" && !isDead)
            {
                // On instancie une noisette pour l'attraper
                var nut = Instantiate(stateMachine.NutPrefab, transform.position + new Vector3(0, 1f, 0), Quaternion.Euler(-90, 0, 0));
                // Parenting makes the nut the second child, which Died and the childCount checks
                // rely on.
                nut.transform.parent = transform;
                // Si on a bien voler alors on retire une noisettes au joueur
                if(target.tag == "Player")
                    stateMachine.nbHealth -=1;
                // Picking up a dropped nut costs no life; only a theft from the player does.
                if(target.tag == "Nuts")
                    Destroy(stateMachine.fallingNuts.gameObject);
            }
        }
        // Et on repart
        var dir = (myEnnemy.transform.position - denEnnemy.position).normalized;
        if (myEnnemy.tag == "Cat")
        {
            // Le chat ne peut pas aller en l'air
            dir.y = 0;
        }
        // On retourne vers la maison
        transform.Translate(-dir * 2.5f * Time.deltaTime, Space.World);
    }

    // Quand il est mort
    void Died()
    {
        // Le pigeon tombe au sol
        if (myEnnemy.tag == "Pigeon")
        {
            GetComponent<Rigidbody>().useGravity = true;
        }

        // S'il a une noisette dans les mains on la laisse tomber au sol
        if (transform.childCount == 2)
        {
            // Making the nut non-kinematic lets it fall, and publishing it as fallingNuts lets
            // other enemies chase it.
            transform.GetChild(1).GetComponent<Rigidbody>().isKinematic = false;
            stateMachine.fallingNuts = transform.GetChild(1).gameObject;
            transform.GetChild(1).parent = null;
        }

        // Died runs every frame until destruction, so the scale compounds: about 1.005^60 ≈ 1.35
        // after one second at 60 fps.
        transform.localScale *= 1.005f;
        // Each frame re-queues a one second Destroy; the first still fires after one second.
        Destroy(this.gameObject, 1f);
    }

    void OnCollisionEnter(Collision collision)
    {
        // Quand il rentre en collision avec une balle on le goume et on met le booléan isDead à true
        if (collision.gameObject.tag == "Bullet")
        {
            if (myEnnemy.tag == "Cat")
                audioSource.clip = audioCatHit;
            else if (myEnnemy.tag == "Pigeon")
                audioSource.clip = audioPigeonHit;
            // The clip is only set for Cat or Pigeon tags; any other tag replays whatever clip was
            // last assigned.
            audioSource.Play();
            isDead = true;
        }
        // Il meurt si il est arrivé jusqu'au camp des ennemis
        if (collision.gameObject.tag == "Den")
        {
            Destroy(this.gameObject);
        }
    }
}
