/*
 * Flip-screen camera: after each frame's updates it picks x 0 or 24 and y 0 or 13, depending on
 * whether the followed transform has passed x 12 or y 6, then eases toward that point.
 */
using UnityEngine;

public class CameraMotor : MonoBehaviour
{
    public Transform wonsz;
    public float SmoothTime = 0.3f;
    Vector3 target;
    Vector3 velocity = Vector3.zero;

    public Transform camTransform;
    void Start()
    {
    }

    void LateUpdate()
    {
        target.z = -10;
        
        if(wonsz.position.x > 12)
        {
            target.x = 24;
        }
        else {
            target.x = 0; 
        }
        
        if(wonsz.position.y > 6)
        {
            target.y = 13;
        }
        else {
            target.y = 0;
        }
        
        if(transform.position != target)
        {
            camTransform.position = Vector3.SmoothDamp(transform.position, target, ref velocity, SmoothTime); 
        }
    
    }
}
