/*
 * Drives an enemy that walks by NavMeshAgent toward a target, loses a life point per shuriken hit
 * and, on entering the tower area, stops and strikes the tower with a repeating coroutine. Death
 * disables the agent, collider and attack loop, counts the kill in the GameManager and destroys
 * the object after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Samurai : MonoBehaviour {
    public Transform target;
    public NavMeshAgent agent;
    public int lifepoints;
    public int strength;
    public GameObject bloodParticles;

    private bool isAttackingTower;
    private Tower tower;
    private bool isDying = false;

    public AudioClip dieSound;
    public AudioClip katanaSound;

    // Start is called before the first frame update
    void Start() {
        agent = GetComponent<NavMeshAgent>();
    }

	// Update is called once per frame
	void Update () {
        // The agent is disabled on reaching the tower area and on death, so no new destination is
        // set then.
        if (target != null && agent.isActiveAndEnabled) {
            agent.destination = target.position;
        }
	}

    private void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.GetComponent<Shuriken>() != null) {
                lifepoints--;
                if (lifepoints < 1) {
                    // Hits that land while already dying skip the death steps, so the kill is
                    // counted once.
                    if (!isDying) {
                        isDying = true;
                        agent.enabled = false;
                        // Ends the self-restarting tower attack so a dead samurai deals no more
                        // damage.
                        StopAllCoroutines();
                        GetComponent<AudioSource>().PlayOneShot(dieSound);
                        transform.Rotate(-90, 0, 0);
                        Instantiate(bloodParticles, transform);
                        GameObject.Find("GameManager").GetComponent<GameManager>().killedEnemies++;
                        GetComponent<CapsuleCollider>().enabled = false;
                        // The 2.5 second delay leaves time for the fall, the blood and the death
                        // sound.
                        Destroy(gameObject, 2.5f);
                    }
                }
        }
    }

    /// <summary>
    /// Restarts itself, so the tower is struck every 3 seconds, first 3 seconds after arrival,
    /// until it dies.
    /// </summary>
    IEnumerator AttackTower() {
       yield return new WaitForSeconds(3);
       tower.takeDamage(strength);
       GetComponentInChildren<Sword>().attackAnimation();
       GetComponent<AudioSource>().PlayOneShot(katanaSound);
       StartCoroutine("AttackTower");
    }

    private void OnTriggerEnter(Collider other) {
        if (other.tag == "Tower") {
            Debug.Log("Touched Tower Trigger");
        }
        if (other.tag == "TowerArea") {
            Debug.Log("Tower Area");
            agent.isStopped = true;
            agent.enabled = false;
            isAttackingTower = true;
            tower = other.GetComponent<Tower>();
            StartCoroutine("AttackTower");
        }
    }
}
