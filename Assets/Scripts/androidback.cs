using System;

[global::System.Serializable]
public class androidback : global::UnityEngine.MonoBehaviour {
    public androidback() {
    }
    public virtual void Start() {
    }
    public virtual void Update() {
        // Android reports the hardware back button as KeyCode.Escape; the platform check keeps
        // Escape from quitting on desktop builds.
        if (global::UnityEngine.Application.platform == global::UnityEngine.RuntimePlatform.Android && global::UnityEngine.Input.GetKeyDown(global::UnityEngine.KeyCode.Escape))
            global::UnityEngine.Application.Quit();
    }
    public virtual void Main() {
    }
}
