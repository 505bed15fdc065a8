/*
 * Holds the collected-coin total, which PlayerMovement raises on each pickup.
 */
using UnityEngine;

public class Coins : MonoBehaviour
{
    public int coinsCount=0;
    void Start() {

    }
    void Update() {

    }
}
