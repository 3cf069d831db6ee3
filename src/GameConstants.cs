/*
 * Holds one static flag, init, which starts false.
 */
using UnityEngine;
using Stores;

public class GameConstants : MonoBehaviour
{
    public static bool init = false;


}
