/*
 * Keeps the main camera over a tracked transform in x and y while holding the camera's starting
 * depth, and puts back the starting pose when ResetCamera is called.
 */
using UnityEngine;

public class CameraElectronObserver : MonoBehaviour
{
    [SerializeField]
    private Transform _el;
    private Camera cam;
    [SerializeField]
    private float left_border, right_border, bottom_border, top_border;

    private Vector3 init_pos, init_rot;

    void OnEnable()
    {
        cam = Camera.main;
        // The pose is captured on every enable, so ResetCamera restores the pose the camera had
        // when this component was last enabled.
        init_pos = cam.transform.position;
        init_rot = cam.transform.rotation.eulerAngles;
        cam.orthographic = false;
    }

    // Update is called once per frame
    void Update()
    {
       
        Vector3 new_pos = new Vector3(_el.position.x, _el.position.y, init_pos.z);

        cam.transform.position = new_pos;

    }

    public void ResetCamera()
    {
        cam.transform.rotation = Quaternion.Euler(init_rot);
        cam.transform.position = init_pos;
    }
}
