/*
 * Tilts the body from the device's sideways tilt, and locks its rotation when the tilt is small.
 */
using System;

using UnityEngine;


[Serializable]
public class weightShift : MonoBehaviour {
    public virtual void Start() {
    }
    public virtual void Update() {
        var accZ = Input.acceleration.x;
        // Readings within ±0.1 are a dead zone, and a reading of 0.5 gives a torque of 650.
        if ((-0.1f >= accZ) || (accZ >= 0.1f)) {
            GetComponent<Rigidbody>().freezeRotation = false;
            GetComponent<Rigidbody>().AddTorque(Vector3.back * accZ * 1300);
        } else {
            GetComponent<Rigidbody>().freezeRotation = true;
        }
    }
    public virtual void Main() {
    }
}
