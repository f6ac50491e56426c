using UnityEngine;

public class MainGameScript : MonoBehaviour {
    void Start()
    {
        // Builds the first dive of the MainGame scene.
        GameManager.Instance.InitializeLevel();
    }
}
