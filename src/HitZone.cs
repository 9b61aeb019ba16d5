/*
 * Moves this object with the mouse in the world Y/Z plane and keeps its X. Either Ctrl key
 * switches a low-sensitivity mode that halves the movement and shows a warning text.
 */
using UnityEngine;
using UnityEngine.UI;

public class HitZone : MonoBehaviour
{
    private Vector3 pos;
    private Vector3 mousePos;

    public Camera cam;

    public Text lowSensWarning;

    private bool lowSens;

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightControl)){
            // GetKeyDown fires once per press, so each press flips the mode once.
            lowSens = !lowSens;
            lowSensWarning.gameObject.SetActive(lowSens);
        }

        mousePos = new Vector3(1.0f, Input.mousePosition.y, Input.mousePosition.x);
        pos = cam.ScreenToWorldPoint(mousePos);

        Vector3 fullCamView = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.farClipPlane);
        Vector3 nonzeroCamView = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane);
        Vector3 camFar = Camera.main.ScreenToWorldPoint(fullCamView);
        Vector3 camNear = Camera.main.ScreenToWorldPoint(nonzeroCamView);
        if(!lowSens){
            // The near-clip world point is offset by 0.344 on Y, then scaled by 15. Low
            // sensitivity uses 7.5, which halves the travel for the same cursor movement.
            transform.position = new Vector3(transform.position.x, (camNear.y - 0.344f) * 15, (camNear.z) * 15);
        }
        else{
            transform.position = new Vector3(transform.position.x, (camNear.y - 0.344f) * 7.5f, (camNear.z) * 7.5f);
        }
    }
}
