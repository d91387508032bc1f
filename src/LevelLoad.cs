using UnityEngine;

public class LevelLoad : MonoBehaviour {

    public string LevelName;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// Loads the scene named by LevelName. That scene must be included in the build.
    /// </summary>
    public void Level2Load() {
        Application.LoadLevel(LevelName);
    }
}
