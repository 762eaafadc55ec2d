/*
 * On Awake, deactivates and immediately reactivates its own GameObject, running its components'
 * disable and enable callbacks.
 */
using UnityEngine;

public class SpaceForPc:MonoBehaviour {
    void Awake() {
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
}
