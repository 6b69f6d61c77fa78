// Stand-in for the Standard Assets grayscale image effect: no rendering here, the player only turns it on and off.
using UnityEngine;

/// <summary>
/// Empty, so it draws nothing, unlike the Standard Assets effect.
/// </summary>
public class GrayscaleEffect : MonoBehaviour
{
}
