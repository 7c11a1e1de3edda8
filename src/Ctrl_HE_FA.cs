/*
 * Drives a fired high-explosive shell. On spawn it jitters its aim, plays its sound and takes its
 * muzzle speed from an Artillery-tagged object found by a backward raycast. Each physics step it
 * pushes itself forward at that speed while pitching slightly, and casts short rays for Land. On
 * touching Land after a half-second arming delay, it spawns the explosion and destroys itself.
 * While the main view's camPos is 66, the camera trails the shell.
 */
using UnityEngine;

public class Ctrl_HE_FA : MonoBehaviour {

    private Rigidbody m_rigidbody;
    private Ctrl_MainView_FA view;
    public GameObject explosion;
    public AudioClip explosionSoundClip;
    private AudioSource explosionSoundSource;
    private int signal_IsExplosion;
    private float timeReady;
    /// <summary>
    /// Kept only if no Artillery-tagged object lies behind the shell; otherwise it is overwritten
    /// with the gun's firePower.
    /// </summary>
    private float firePower = 900;  // initial speed of HE
    private float waitReady = 0.5f;
    private int signal_Ready;

    void Awake() {
        m_rigidbody = gameObject.GetComponent<Rigidbody>();

        view = GameObject.Find("MainView_FA").GetComponent<Ctrl_MainView_FA>();

        // Spread: up to ±2.5 degrees of pitch and ±0.1 degrees of yaw added to the spawn rotation.
        float rx = Random.Range(-2.5f, 2.5f);
        float ry = Random.Range(-0.1f, 0.1f);
        transform.localEulerAngles += new Vector3(rx, ry, 0f);

        explosionSoundSource = gameObject.AddComponent<AudioSource>();
        explosionSoundSource.clip = explosionSoundClip;
        explosionSoundSource.Play();

        RaycastHit hit;
        // Looks up to 100 units back along the firing line for the gun that fired the shell.
        if (Physics.Raycast(transform.position, transform.forward*-1, out hit, 100f)) {

            if (hit.collider.gameObject.tag == "Artillery") {

                firePower = (
                    hit.collider.gameObject.GetComponent<Ctrl_Artillery_FA>().firePower
                    *Random.Range(0.97f,1.03f)
                );
                
            }
            
        }
    }

    void DetectLand() {
        RaycastHit hit;
        // With short-circuit OR, hit holds the first ray of five, each 25 units long, that touches
        // Land.
        if(
            (Physics.Raycast(transform.position, transform.forward, out hit, 25f) && hit.collider.gameObject.tag == "Land") ||
            (Physics.Raycast(transform.position, transform.up, out hit, 25f) && hit.collider.gameObject.tag == "Land") ||
            (Physics.Raycast(transform.position, transform.up*-1, out hit, 25f) && hit.collider.gameObject.tag == "Land") ||
            (Physics.Raycast(transform.position, transform.right, out hit, 25f) && hit.collider.gameObject.tag == "Land") ||
            (Physics.Raycast(transform.position, transform.right*-1, out hit, 25f) && hit.collider.gameObject.tag == "Land")
        ) {
        
            if (hit.collider.gameObject.tag == "Land") {

                // Runs once: signal_IsExplosion latches to 1, and signal_Ready ignores Land hits
                // until the arming delay has passed.
                if(signal_IsExplosion == 0 && signal_Ready == 1) {
                    signal_IsExplosion = 1;
                    gameObject.GetComponent<Collider>().isTrigger = false;
                    Instantiate(explosion, transform.position, hit.collider.transform.rotation);
                    firePower = 0;
                    // Together with the latched signal, this stops the shell, since FixedUpdate no
                    // longer sets its forward velocity.
                    m_rigidbody.velocity = Vector3.zero;
                    Destroy(gameObject, 0.1f);
                }

            }
        
        }

        // While the gun is still within 100 units behind, the speed is re-read every step, each
        // time with a fresh ±3% factor.
        RaycastHit hit1;
        if (Physics.Raycast(transform.position, transform.forward * -1, out hit1, 100f)) {
            if (hit1.collider.gameObject.tag == "Artillery") {

                firePower = (
                    hit1.collider.gameObject.GetComponent<Ctrl_Artillery_FA>().firePower
                    * Random.Range(0.97f, 1.03f)                                      // add random distribution
                );

            }

        }
    }

    void FixedUpdate() {
        
        // have wait time after shooting for performance
        if(signal_Ready == 0) {
            // In FixedUpdate this is the fixed step; at 0.02 the shell arms after about 25 steps.
            timeReady += Time.deltaTime;
            if(timeReady > waitReady) {
                signal_Ready = 1;
                timeReady = 0;
            }
        }

        DetectLand();

        if(signal_IsExplosion == 0) {
            
            m_rigidbody.velocity = transform.forward * firePower;
            // Adds 0.1 degrees of pitch each step, so forward, and with it the velocity, keeps
            // curving downward.
            transform.Rotate(0.1f, 0, 0);
        }
        
        if(view.camPos == 66 && signal_IsExplosion == 0) {    // outer cam

            // A factor of deltaTime*0.1 moves the camera only a small share of the gap each step,
            // so it lags well behind the shell.
            view.transform.position = Vector3.Lerp(view.transform.position, transform.position, Time.deltaTime*0.1f);

            view.transform.rotation = transform.rotation;
        }
    }
}
