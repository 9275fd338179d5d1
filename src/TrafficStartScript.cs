/*
 * A single static index, held once for the whole program, not per object.
 */
using UnityEngine;

public class TrafficStartScript : MonoBehaviour {
    public static int index;
}
