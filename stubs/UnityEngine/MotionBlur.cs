// Stand-in for the Standard Assets MotionBlur image effect: holds blurAmount and draws nothing.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
    public float blurAmount = 0.8f;
}
