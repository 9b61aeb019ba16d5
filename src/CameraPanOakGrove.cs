/*
 * Cycles the camera through three pans. Each pan starts at its start position with a fixed
 * rotation and eases toward its end position. The camera then jumps to the next pan's start and
 * rotation, and returns to the first pan after the third.
 */
using UnityEngine;

public class CameraPanOakGrove : MonoBehaviour
{
    public Vector3 startPos1;
    public Vector3 startPos2;
    public Vector3 startPos3;

    public Vector3 endPos1;
    public Vector3 endPos2;
    public Vector3 endPos3;

    public Vector3 rot1;
    public Vector3 rot2;
    public Vector3 rot3;

    private int stage = 0;

    public float damper;

    // Start is called before the first frame update
    void Start()
    {
        transform.position = startPos1;
        transform.eulerAngles = rot1;
    }

    // Update is called once per frame
    void Update()
    {
        if(stage == 0){
            // Each frame moves the camera by the fraction damper of the remaining gap, so with
            // damper 0.1 a 10-unit gap becomes 9, then 8.1. Unity's Vector3 == compares
            // approximately, which lets the check below succeed.
            transform.position = Vector3.Lerp(transform.position, endPos1, damper);
            if(transform.position == endPos1){
                stage = 1;
                transform.position = startPos2;
                transform.eulerAngles = rot2;
            }
        }
        else if(stage == 1){
            transform.position = Vector3.Lerp(transform.position, endPos2, damper);
            if(transform.position == endPos2){
                stage = 2;
                transform.position = startPos3;
                transform.eulerAngles = rot3;
            }
        }
        else if(stage == 2){
            transform.position = Vector3.Lerp(transform.position, endPos3, damper);
            if(transform.position == endPos3){
            stage = 0;
                transform.position = startPos1;
                transform.eulerAngles = rot1;
            }
        }
    }
}
