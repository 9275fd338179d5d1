using UnityEngine;

/// <summary>
/// Sits on the car: turns it each frame to look at the look-ahead target, and holds the tires'
/// skid marks that CarClass switches on near a target.
/// </summary>
public class TestLookAt : MonoBehaviour {
    public TrailRenderer tire1, tire2;
    public Transform NextTarget;

    void Update () {
        if (NextTarget != null)
        {
            transform.LookAt(NextTarget);
        }
    }
}
