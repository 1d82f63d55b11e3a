using UnityEngine;

[System.Serializable]
public class MaterialType : MonoBehaviour {
    /// <summary>
    /// Public, so Unity serializes it and shows it in the Inspector.
    /// </summary>
    public int type;
    void Start() {

    }
    void Update() {

    }
}
