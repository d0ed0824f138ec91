/*
 * Each frame, quits the app on Android when the back button, which Unity reports as Escape, is
 * pressed.
 */
using UnityEngine;

[System.Serializable]
public class androidback : MonoBehaviour {
    public virtual void Start() {
    }
    public virtual void Update() {
        // Escape is ignored on every other platform.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }
    public virtual void Main() {
    }
}
