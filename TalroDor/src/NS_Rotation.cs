/*
 * Turns the image about Z by x degrees every frame, so speed depends on frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class NS_Rotation : MonoBehaviour
{
    public Image image;
    public float x;
    void Update()
    {
        image.transform.Rotate(new Vector3(0, 0, x));
    }
}
