/*
 * After the player enters its front trigger, the spider moves at 5 units per second along the
 * world axis closest to its yaw. It stops while the player is down or paused. The position from
 * the first frame after entry is saved, and during a new life the spider goes back there and waits
 * for the player to enter again.
 */
using UnityEngine;

public class Spider : MonoBehaviour {

    public GameObject player;
    Vector3 direction;
    float y;
    Vector3 startPos;
    bool _once;
    public bool _playerEnter;
    Vector3 tempPos = Vector3.zero;

    void OnEnable() {
        _playerEnter = false;
        _once = true;
        tempPos = Vector3.zero;
    }

    // Update is called once per frame
    void Update() {
        if (_playerEnter && !PlayerController._playerDown && !PlayerController._playerPause) {
            y = transform.localEulerAngles.y;
            if ((y > -10 && y < 10) || y > 350) {
                direction = new Vector3(0, 0, 1);
            } else if (y > 80 && y < 100) {
                direction = new Vector3(1, 0, 0);
            } else if (y > 170 && y < 190) {
                direction = new Vector3(0, 0, -1);
            } else if (y > 260 && y < 280) {
                direction = new Vector3(-1, 0, 0);
            } else {
                // A yaw outside the four 20-degree windows gives a zero direction, so the spider
                // stays where it is.
                direction = new Vector3(0, 0, 0);
            }
            transform.position += direction * 5 * Time.deltaTime;
        }
        if(_playerEnter && _once) {
            tempPos = transform.position;
            _once = false;
        }
        // A zero tempPos means no entry has been recorded yet.
        if (GameManager._newLife && tempPos != Vector3.zero) {
            transform.position = tempPos;
            _playerEnter = false;
        }

    }
}
