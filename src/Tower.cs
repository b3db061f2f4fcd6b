using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tower : MonoBehaviour
{
    public int lifepoints;
    public AudioClip collapseSound;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The delay lets the collapse sound play before the scene changes.
    /// </summary>
    IEnumerator loadLoseScene() {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("Lose");
    }

    public void takeDamage(int damage) {
        lifepoints -= damage;
        Debug.Log(lifepoints);
        // Every hit below 1 replays the sound and starts another load; the first loads after 2
        // seconds.
        if (lifepoints < 1) {
            GetComponent<AudioSource>().PlayOneShot(collapseSound);
            StartCoroutine("loadLoseScene");
        }
    }
}
