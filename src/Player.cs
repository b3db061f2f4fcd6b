/*
 * Holds the player's life points, places the player at a random spawn point at start, and respawns
 * it at a random point with full life once hits bring life below 1.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public int lifepoints = 15;
    public GameObject bloodParticles;
    public AudioClip hurtSound;
    public AudioClip dieSound;
    public Transform[] spawnPoints;


    // Start is called before the first frame update
    void Start()
    {
        transform.position = spawnPoints[Random.Range(0, spawnPoints.Length)].position;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void loseLife() {
        lifepoints--;

        GetComponent<AudioSource>().PlayOneShot(hurtSound);

        Debug.Log(lifepoints);
        if (lifepoints < 1) {
            transform.Rotate(-90, 0, 0);
            // The particles become children of the player, so they move with it to the new spawn
            // point.
            Instantiate(bloodParticles, transform);
            GetComponent<AudioSource>().PlayOneShot(dieSound);
            transform.position = spawnPoints[Random.Range(0, spawnPoints.Length)].position;
            transform.Rotate(90, 0, 0);
            lifepoints = 15;
        }
    }
}
