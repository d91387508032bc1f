/*
 * Moves and turns this camera smoothly toward a point above the target and behind or in front of
 * it, measured in the target's local space. The work is done in LateUpdate, after every Update has
 * moved the target. An extra offset, starting five units back in world space, is added to the
 * goal. It eases toward zero while GameManager's checkpoint flag is set.
 */
using UnityEngine;
using System.Collections;

public class SmoothFollow2 : MonoBehaviour {

    public Transform target;
    public float distance = 3.0f;
    public float height = 3.0f;
    public float damping = 5.0f;

    public bool smoothRotation = true;
    public bool followBehind = true;
    public float rotationDamping = 10.0f;
    Vector3 tempInitial;
    Vector3 tempFinal;

    // Use this for initialization
    void Start() {
        tempFinal = Vector3.zero;
        tempInitial = Vector3.back * 5;
    }

    void LateUpdate() {
        Vector3 wantedPosition;
        if (followBehind) {
            wantedPosition = target.TransformPoint(0, height, -distance);
        } else {
            wantedPosition = target.TransformPoint(0, height, distance);
        }

        transform.position = Vector3.Lerp(transform.position, wantedPosition + tempInitial, Time.deltaTime * damping);

        if (smoothRotation) {
            Quaternion wantedRotation = Quaternion.LookRotation(target.position - transform.position + tempInitial, target.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
        } else {
            transform.LookAt(target, target.up);
        }

        if (GameManager._checkPoint) {
            // Each frame closes 0.6% of the remaining offset, so it shrinks per frame rather than
            // per second.
            tempInitial = Vector3.Lerp(tempInitial, tempFinal, 0.006f);
        }
    }

    public IEnumerator StopFollowing() {
        yield return new WaitForSeconds(1);
    }
}
