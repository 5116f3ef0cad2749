/*
 * Follow camera that eases toward the tracked transform at z -10 and zooms out as the snake grows:
 * orthographic size 5 below length 8, 6 below 16, otherwise 7, so length 10 gives 6.
 */
using UnityEngine;

public class CameraMotor2 : MonoBehaviour
{
    public Transform wonsz;
    public float SmoothTime = 1f;
    Vector3 target;
    Vector3 velocity = Vector3.zero;

    public Transform camTransform;
    void Start()
    {
    }

    void LateUpdate()
    {
        if(wonsz.GetComponent<Snake>().len < 8)
        {
            camTransform.GetComponent<Camera>().orthographicSize = 5;
        }
        else if(wonsz.GetComponent<Snake>().len < 16) {
            camTransform.GetComponent<Camera>().orthographicSize = 6;
        }
        else {
            camTransform.GetComponent<Camera>().orthographicSize = 7;
        }
        target = new Vector3(wonsz.position.x, wonsz.position.y, -10);

        camTransform.position = Vector3.SmoothDamp(transform.position, target, ref velocity, SmoothTime); 
    
    }
}
