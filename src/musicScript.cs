/*
 * Keeps one music object alive across scene loads: the first instance becomes Instance and
 * persists, and any later copy destroys its own GameObject.
 */
using UnityEngine;

public class musicScript : MonoBehaviour {

    static musicScript instance = null;

    public static musicScript Instance
    {
        get { return instance; }
    }
    void Awake()
    {
        if ((instance != null) && (instance != this))
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }
}
