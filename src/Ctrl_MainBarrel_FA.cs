/*
 * In the tank attack view (camPos 55), places this barrel by the artillery's readiness flag. When
 * the gun is ready, the barrel eases toward the main barrel point; when it is not ready, it snaps
 * to the holder point. Rotation copies the main barrel point in both cases, and other views leave
 * the barrel untouched.
 */
using UnityEngine;

public class Ctrl_MainBarrel_FA : MonoBehaviour {

    public Transform pointMainBarrel;
    public Transform pointBarrelHolder;

    private Ctrl_MainView_FA view;
    public GameObject artillery;

    void Start () {
	
        view = GameObject.Find("MainView_FA").GetComponent<Ctrl_MainView_FA>();
    }
	
	void Update () {

        if (view.camPos == 55) { // tank attack view

            if (artillery.GetComponent<Ctrl_Artillery_FA>().signal_GunReady == 1) {
    
                // At 60 fps, 2.8/60 is about 0.047, so each frame closes roughly 5% of the
                // remaining gap.
                transform.position = Vector3.Lerp(transform.position, pointMainBarrel.position, Time.deltaTime*2.8f);
                transform.rotation = pointMainBarrel.rotation;

            }

            if (artillery.GetComponent<Ctrl_Artillery_FA>().signal_GunReady == 0) {

                transform.position = pointBarrelHolder.position;
                transform.rotation = pointMainBarrel.rotation;

            }

        }

    }

}
