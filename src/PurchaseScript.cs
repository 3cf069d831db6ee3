/*
 * Awake is empty, so this component adds no behavior.
 */
using UnityEngine;

public class PurchaseScript : MonoBehaviour {
    private void Awake()
    {
    }
}
