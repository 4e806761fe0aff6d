using UnityEngine;

public class ElectronTitle2 : MonoBehaviour
{
    [SerializeField] private float speed;
    // Start is called before the first frame update
    void Start()
    {
        // Both components are non-negative, so the push always heads up and to the right.
        float x = Random.Range(0f, 1f);
        float y = Random.Range(0f, 1f);

        Vector3 dir = new Vector3(x, y).normalized;

        // Force is scaled by the frame time at start, so the strength depends on the first frame's
        // duration.
        this.GetComponent<Rigidbody>().AddForce(dir * speed * Time.deltaTime);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
