/*
 * Each LateUpdate, after targets have moved, places this object distance units behind the target
 * along its own forward.
 */
using System;

using UnityEngine;


[Serializable]
public class SmoothFollow2D : MonoBehaviour {
    public Transform target;
    public float distance;

    public virtual void LateUpdate() => transform.position = target.position - transform.forward * distance;
    public virtual void Main() {
    }
}
