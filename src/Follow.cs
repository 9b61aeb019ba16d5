using UnityEngine;

public class Follow : MonoBehaviour
{
    public GameObject target;
    public GameObject _baseball;
    private Baseball baseball;

    public Vector3 offset;
    public float damper;

    public Vector3 eulerRotation;

    // Start is called before the first frame update
    void Start()
    {
        baseball = _baseball.GetComponent<Baseball>();
    }

    // Update is called once per frame
    void Update()
    {
        if(!(baseball.bounced)){
        GetComponent<Camera>().fieldOfView = 66;

        transform.position = Vector3.Lerp(transform.position, target.transform.position + offset, damper);
        }
        else{
            GetComponent<Camera>().fieldOfView += 0.01f;
        }
    }
}
