/*
 * Once launched, moves a UI object vertically from its starting position along an editable
 * animation curve; Reset stops the motion and puts the object back at the start.
 */
using UnityEngine;

public class UIElement : MonoBehaviour
{
    [SerializeField]
    private AnimationCurve curve;
    [SerializeField]
    protected float multiplier;

    [SerializeField]
    protected float speed;
    protected bool inverse;
    protected Vector3 init_pos;
    protected bool is_active;
    protected float timer;
    // Start is called before the first frame update
    void Start()
    {
        init_pos = transform.position;
        timer = 0;
        // The offset becomes a fraction of screen height; for example, 0.5 on a 1080-pixel screen
        // gives 540.
        multiplier *= Screen.height;
        inverse = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (is_active)
        {
            timer += Time.deltaTime;
            // The curve is sampled at timer * speed, so a speed of 2 plays the curve twice as
            // fast.
            transform.position = init_pos + multiplier * Vector3.up * curve.Evaluate(timer * speed);
        }
    }

    public void Launch(bool _inverse)
    {
        print("ui element launch");
        gameObject.SetActive(true);
        is_active = true;
        inverse = _inverse;
    }

    public void Reset()
    {
        is_active = false;
        timer = 0;
        transform.position = init_pos;
    }
}
