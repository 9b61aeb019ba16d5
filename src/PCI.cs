using UnityEngine;
using UnityEngine.UI;

public class PCI : MonoBehaviour
{
    private RectTransform rect;

    // Start is called before the first frame update
    void Start()
    {
        rect = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        rect.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
    }
}
