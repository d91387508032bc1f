/*
 * Spins a barrel every frame, around its local y axis when the parent is named wood_barrel and on
 * its side otherwise. It also slides along a compass direction while its front flag is set, and
 * all of this pauses while the player is down or paused. When a collider tagged ninja_weapon hits
 * the barrel, it turns off its own collider and pushes with an explosion force each collider
 * within radius that has a Rigidbody. Three seconds later RepositionBrockenPart makes the child
 * pieces kinematic again and returns them and the barrel to where they started.
 */
using UnityEngine;
using System.Collections;

public class WoodBarrel : MonoBehaviour {

    public bool _frontCol, _backCol;
    public static bool _frontCil;
    Vector3 wbp;
    public float radius, force, upWardModifier;
    bool _reposition;
    float angleY;
    bool _collided, _once;
    Transform[] woodBarrelChild;
    public enum Directions { O, N, S, E, W }
    public Directions current;
    Vector3 moveDirection, tempPos;

    // Use this for initialization
    void Start() {
        woodBarrelChild = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++) {
            woodBarrelChild[i] = transform.GetChild(i);
        }

        switch (current) {
            case Directions.E:
                moveDirection = new Vector3(1, 0, 0);
                break;
            case Directions.N:
                moveDirection = new Vector3(0, 0, 1);
                break;
            case Directions.W:
                moveDirection = new Vector3(-1, 0, 0);
                break;
            case Directions.S:
                moveDirection = new Vector3(0, 0, -1);
                break;
            default:
                moveDirection = new Vector3(0, 0, 0);
                break;
        }

        // wbp must be saved before RepositionBrockenPart runs, because that method moves the
        // barrel back to wbp.
        wbp = transform.localPosition;
        RepositionBrockenPart();
        // The parent's place in its block is restored on a new life.
        tempPos = transform.parent.localPosition;
    }

    void OnEnable() {
    }



    // Update is called once per frame
    void Update() {
        if (!PlayerController._playerDown && !PlayerController._playerPause) {
            if (!_collided) {
                // The angle rises 5 degrees per frame, so the spin speed depends on the frame
                // rate: 300 degrees per second at 60 fps.
                angleY += 5;
                if (transform.parent.name.Equals("wood_barrel")) {
                    transform.localRotation = Quaternion.Euler(0, angleY, 0);
                } else {
                    transform.localRotation = Quaternion.Euler(-angleY, 0, 90);
                }
            }
            if (_frontCol) {
                // The barrel slides 0.06 units per frame, about 3.6 units per second at 60 fps.
                transform.localPosition += moveDirection * 0.06f;
            }
        }
        // A new life moves the parent and the barrel back and stops sliding.
        if(GameManager._newLife) {
            transform.parent.localPosition = tempPos;
            transform.localPosition = wbp;
            _frontCol = false;
        }
    }

    void OnTriggerEnter(Collider col2) {
        if (col2.tag.Equals("ninja_weapon") && !_collided) {
            _collided = true;
            // With its own collider off, the barrel gets no more trigger events until
            // RepositionBrockenPart turns the collider back on.
            gameObject.GetComponent<Collider>().enabled = false;
            Vector3 explosionPos = transform.position;
            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
            foreach (Collider hit in colliders) {
                // Each body that has a Rigidbody becomes dynamic and falls under gravity, and its
                // collider is turned off, so the flying pieces collide with nothing.
                if (hit.GetComponent<Rigidbody>() != null) {
                    hit.GetComponent<Rigidbody>().isKinematic = false;
                    hit.GetComponent<Rigidbody>().useGravity = true;
                    hit.GetComponent<Rigidbody>().AddExplosionForce(force, explosionPos, radius, upWardModifier, ForceMode.Force);
                    hit.GetComponent<Collider>().enabled = false;
                }
            }
            StartCoroutine("Reposition");
        }
    }

    public void RepositionBrockenPart() {
        for (int i = 0; i < transform.childCount; i++) {
            // Every child needs a Rigidbody and a Collider, or these calls throw.
            transform.GetChild(i).GetComponent<Rigidbody>().useGravity = false;
            transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = true;
            transform.GetChild(i).GetComponent<Collider>().enabled = true;
            transform.GetChild(i).localRotation = Quaternion.Euler(0, 0, 0);
            transform.GetChild(i).localPosition = new Vector3(0, 0, 0);
            _collided = false;
        }
        gameObject.GetComponent<Collider>().enabled = true;
        transform.localPosition = wbp;
    }

    IEnumerator Reposition() {
        yield return new WaitForSeconds(3);
        RepositionBrockenPart();
    }
}
