/*
 * Pushes this object's carSpeed onto the scene's CarClass each time it is enabled.
 */
using UnityEngine;

public class CarSpeedScript : MonoBehaviour {

    public float carSpeed;
    CarClass mycarclass;
    private void Awake()
    {
        mycarclass = FindObjectOfType<CarClass>();
    }
    private void OnEnable()
    {
        mycarclass.speed = carSpeed;
    }
    
}
