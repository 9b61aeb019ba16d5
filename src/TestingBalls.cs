/*
 * Gives every object not named Baseball a random push and turns on gravity when it starts.
 */
using UnityEngine;

public class TestingBalls : MonoBehaviour
{
    private Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        if(gameObject.name != "Baseball"){
        rb = GetComponent<Rigidbody>();
        // The two abs terms sum to between 0 and 1.5, so x falls between -135 and 1215.
        float extraForceX = (0.15f - (Mathf.Abs(UnityEngine.Random.Range(-0.5f, 0.5f))*2 + Mathf.Abs(UnityEngine.Random.Range(-0.5f, 0.5f)))) * -900f;

        float extraForceY = UnityEngine.Random.Range(-0.7f, 0.7f) * 2000f;

        // The integer Range overload gives a whole value from -60 to 59.
        float extraForceZ = UnityEngine.Random.Range(-60, 60);

        float zForce = extraForceX * Mathf.Tan(Mathf.Abs(extraForceZ/5));
        if(extraForceZ > 0){
            zForce *= -1;
            }

        rb.AddForce(new Vector3(extraForceX, extraForceY, zForce));
        rb.useGravity = true;
        }
    }
}
