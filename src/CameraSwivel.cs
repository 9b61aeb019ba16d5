using UnityEngine;

public class CameraSwivel : MonoBehaviour
{
    public float speed = 1f;
    public float factor = 2f;
    public Vector3 startPos;

    private float counter = 0;
    private float rot = 0;

    // Start is called before the first frame update
    void Start()
    {
        transform.position = startPos;
    }

    // Update is called once per frame
    void Update()
    {
        counter += speed;
        rot = Mathf.Sin(counter) * factor;
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, rot-90, transform.eulerAngles.x);
    }
}
