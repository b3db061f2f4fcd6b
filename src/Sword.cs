/*
 * Swings a sword in yaw steps: attackAnimation turns it +50 degrees, then a coroutine chain
 * applies -100, +100, -120 and +70, one step every 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sword : MonoBehaviour 
{

    // Start is called before the first frame update
    void Start()
    {
        attackAnimation();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void attackAnimation() {
        transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x,
                                                transform.rotation.eulerAngles.y + 50,
                                                transform.rotation.eulerAngles.z);
        StartCoroutine("Animation", -100);

    }

    IEnumerator Animation(int rotation) {
        yield return new WaitForSeconds(0.2f);

        transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x,
                                                transform.rotation.eulerAngles.y + rotation,
                                                transform.rotation.eulerAngles.z);

        // The net turn is 50 - 100 + 100 - 120 + 70 = 0, so after about 0.8 seconds the sword's
        // yaw is back where it started, and the +70 step starts nothing further.
        if (rotation == -100) {
            StartCoroutine("Animation", 100);
        }
        if (rotation == 100) {
            StartCoroutine("Animation", -120);
        } else if (rotation == -120) {
            StartCoroutine("Animation", 70);
        }
    }

}
