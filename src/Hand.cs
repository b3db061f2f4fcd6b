/*
 * Throws shurikens from the hand's position along its parent's forward direction when the fire
 * input is fully pressed, at most one throw per fireRate seconds. Update picks the input and
 * checks the cooldown, and Fire plays the sound and launches the projectile.
 */
using UnityEngine;

public class Hand : MonoBehaviour {

    public float fireRate;

    protected float lastFireTime;
    public AudioClip throwSound;
    public GameObject shurikenPrefab;

    public bool isJoystickPlayer;


    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        string inputButton = "Fire1";
        if (isJoystickPlayer) {
            inputButton = "Fire2";
        }
        // The axis must read exactly 1, and since lastFireTime starts at 0 the first throw also
        // needs Time.time above fireRate.
        if (Input.GetAxis(inputButton) == 1f && Time.time - lastFireTime > fireRate) {
            lastFireTime = Time.time;
            Fire();
        }
    }

    private void Fire() {
        GetComponent<AudioSource>().PlayOneShot(throwSound);

        GameObject shuriken = Instantiate(shurikenPrefab);
        shuriken.transform.position = transform.position;
        shuriken.GetComponent<Rigidbody>().velocity = transform.parent.forward * 30;
    }
}
