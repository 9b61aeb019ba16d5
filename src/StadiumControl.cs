/*
 * Slides a stadium piece between its open and closed local positions at damper units per second.
 * closeStadium and openStadium each set exactly one direction flag and update open at once, before
 * the move finishes.
 */
using UnityEngine;

public class StadiumControl : MonoBehaviour
{
    public Vector3 openPos;
    public Vector3 closedPos;

    public float damper;

    public bool open = true;

    private bool opening = false;
    private bool closing = false;

    // Update is called once per frame
    void Update()
    {
        if(opening){
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, openPos, damper*Time.deltaTime);
        }
        else if(closing){
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, closedPos, damper*Time.deltaTime);
        }
    }

    public void closeStadium(){
        opening = false;
        closing = true;
        open = false;
    }

    public void openStadium(){
        closing = false;
        opening = true;
        open = true;
    }
}
