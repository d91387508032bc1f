/*
 * Each frame this object copies the player's rotation and follows the player's x and z, while its
 * height eases toward 4 plus a value set through SetHeight. While GameManager's camera-forward or
 * camera-behind flag is set, it stops following. Instead it moves along the player's compass
 * direction, forward or backward, by a step that shrinks every frame until it reaches zero.
 * NewLife clears both flags and the step counters so the next push starts from full size.
 */
using UnityEngine;

public class PlayerDummy : MonoBehaviour {

    public GameObject player;
    Vector2 playerTemp;
    float devident, t;
    float height;
    Vector3 cameraFB = Vector3.zero;

    // Use this for initialization
    void Start() {
        playerTemp = new Vector2(player.transform.position.x, player.transform.position.y);
        devident = 0.0f;
        GameManager._cameraForward = false;
        GameManager._cameraBehind = false;
        t = 0.0f;
    }

    // Update is called once per frame
    void Update() {
        transform.rotation = player.transform.rotation;
        // The height closes 4% of the remaining gap each frame, so how fast it settles depends on
        // the frame rate.
        playerTemp = Vector2.Lerp(playerTemp, new Vector2(0.0f, 4.0f + height), 0.04f);
        if (GameManager._cameraForward || GameManager._cameraBehind) {
            t += Time.deltaTime * 20f;
            // t grows by 20 per second, so devident falls from 24 to 0 over 1.2 seconds; at 60 fps
            // the first step is about 0.24 units.
            devident = 24f - t;
            switch (PlayerController.currentDirection) {
                case "N":
                    cameraFB = new Vector3(0f, 0f, 1f);
                    break;
                case "S":
                    cameraFB = new Vector3(0f, 0f, -1f);
                    break;
                case "E":
                    cameraFB = new Vector3(1f, 0f, 0f);
                    break;
                case "W":
                    cameraFB = new Vector3(-1f, 0f, 0f);
                    break;
            }
            if (devident > 0f) {
                if (GameManager._cameraForward) {
                    transform.position += cameraFB * devident * 0.01f;
                } else {
                    transform.position -= cameraFB * devident * 0.01f;
                }
            }
        } else {
            transform.position = new Vector3(player.transform.position.x, playerTemp.y, player.transform.position.z);
        }
    }

    public void SetHeight(float x) {
        height = x;
    }

    public float GetHeight() {
        return height;
    }

    public void NewLife() {
        cameraFB = Vector3.zero;
        devident = 0.0f;
        t = 0.0f;
        GameManager._cameraForward = false;
        GameManager._cameraBehind = false;
    }
}
