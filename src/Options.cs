/*
 * Holds game-wide tuning values as statics that other scripts read; a single 0 to 1 value sets
 * both electron speed and platform size, in opposite directions.
 */
using UnityEngine;
using UnityEngine.UI;

public class Options : MonoBehaviour
{
    public static int NUM_LEVELS = 6;
    public static float ELECTRON_SPEED = 400f;
    public static float ELECTRON_LIFETIME = 3.9f;
    public static float PLATFORM_SIZE = 4f;

    private static float min_speed = 400f, max_speed = 800f, min_size = 2f, max_size = 4f;

    // Start is called before the first frame update
    void Start()
    {
        print("start");
        ELECTRON_SPEED = (min_speed + max_speed) / 2;
        PLATFORM_SIZE = (min_size + max_size) / 2;
    }

    public void SetParams(float value)
    {
        // A value of 0 gives speed 400 and size 4, and 1 gives 800 and 2; 0.5 gives 600 and 3, the
        // same values Start sets.
        ELECTRON_SPEED = min_speed + (max_speed - min_speed) * value;
        PLATFORM_SIZE = min_size + (max_size - min_size) * (1 - value);
    }
}
