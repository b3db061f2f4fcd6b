using UnityEngine;

public class Shuriken : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // Torque about the up axis spins the star flat.
        GetComponent<Rigidbody>().AddTorque(Vector3.up * 50);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Removed on any touch or once off camera, so each star lands at most one hit.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        Destroy(gameObject);
    }

    private void OnCollisionEnter(Collision collision) {
        Destroy(gameObject);
    }

    private void OnBecameInvisible() {
        Destroy(gameObject);
    }
}
