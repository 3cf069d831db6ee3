/*
 * UnlockFun has an empty body, so calling it changes nothing.
 */
using UnityEngine;

public class UnlockAnimScript : MonoBehaviour {

    void UnlockFun()
    {
    }
}
