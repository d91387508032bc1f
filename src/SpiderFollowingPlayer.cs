/*
 * Drives a spider that chases the target. Calling goDown waits half a second. The spider then
 * drops 0.2 units per frame at a fixed x and z until its height reaches 1.5. After that it eases
 * toward the target plus an offset and turns to face it, but not while PlayerController's pause
 * flag or following-spider-touch flag is set. SpiderCloseToPlayer grows that offset along a
 * compass direction. NewLife places the spider ten units against the player's PlayerDir and stops
 * the chase for 3.1 seconds, then places it there again.
 */
using UnityEngine;
using System.Collections;

public class SpiderFollowingPlayer : MonoBehaviour {

    public GameObject target;
    public float maxDistance;
    public float minDistance;
    public float rotationSpeed;
    float closeDistance;
    bool _spiderCloseOffset;
    bool _goDown, _run;
    bool _newLife;
    Vector3 moveDir;
    Vector3 moveOffset;

    // Use this for initialization
    void Start() {
        _newLife = true;
    }

    // Update is called once per frame
    void Update() {
        if (!PlayerController._playerPause && !PlayerController._playerTouchedByFollowingSpider) {
            if (_goDown && _newLife ) {                
                transform.position = Vector3.Lerp(transform.position, target.transform.position + moveOffset, 0.04f);
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), rotationSpeed * Time.deltaTime);
            }
        }
        
        if (_spiderCloseOffset) {
            closeDistance += Time.deltaTime * 2f;
            moveOffset = moveDir * closeDistance;
            // At 2 units per second closeDistance passes 6 after about 3 seconds; it then resets
            // to zero, but moveOffset keeps its last length of about 6.
            if (closeDistance > 6f) {
                closeDistance = 0;
                _spiderCloseOffset = false;
            }
        }

        if (_run) {
            transform.position = new Vector3(0f, transform.position.y - 0.2f, -216f);
            if (transform.position.y <= 1.5f) {
                _goDown = true;
                _run = false;
            }
        }
    }

    public IEnumerator goDown() {
        yield return new WaitForSeconds(0.5f);
        _run = true;
    }

    public void SpiderCloseToPlayer(string dir) {
        switch (dir) {
            case "N":
                moveDir = Vector3.forward;
                break;
            case "E":
                moveDir = Vector3.right;
                break;
            case "S":
                moveDir = Vector3.back;
                break;
            case "W":
                moveDir = Vector3.left;
                break;
        }
        _spiderCloseOffset = true;
    }

    public void NewLife() {
        _newLife = false;
        // Setting _newLife to false here stops the Lerp in Update, which would otherwise pull the
        // spider away during the wait.
        transform.position = target.transform.position - target.GetComponent<PlayerController>().PlayerDir() * 10;
        StartCoroutine("GoBack");
    }

    IEnumerator GoBack() {
        yield return new WaitForSeconds(3.1f);
        transform.position = target.transform.position - target.GetComponent<PlayerController>().PlayerDir() * 10;
        _newLife = true;
    }
}
