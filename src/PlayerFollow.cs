using UnityEngine;

/// <summary>
/// Holds a player reference but does no work per frame.
/// </summary>
public class PlayerFollow : MonoBehaviour {

    public GameObject player;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
    }
}
