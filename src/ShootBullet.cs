using UnityEngine;

public class ShootBullet : MonoBehaviour
{
    // La balle à tirer
    public GameObject ballPrefab;
    // La position du canon
    public Transform posCanon;
    // L'audio du canon
    public AudioSource audioCanon;

    // On vérifie si le joueur clique avec sa sourie, si oui on instancie une balle
    void Update()
    {
        // The bullet spawns at the cannon but flies along the mouse ray, so its path does not
        // start on the ray itself.
        if (Input.GetMouseButtonDown(0))
        {
            audioCanon.Play();
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            var Ball = Instantiate(ballPrefab, posCanon.transform.position, transform.rotation);
            Ball.GetComponent<Rigidbody>().AddForce(ray.direction * 1000);
            // Bullets live two seconds, so misses never pile up.
            Destroy(Ball, 2);
        }
    }
}
