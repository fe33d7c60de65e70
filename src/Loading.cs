using UnityEngine;

/// <summary>
/// The quest timer's spinner: Score enables it, and while enabled it turns its transform.
/// </summary>
public class Loading : MonoBehaviour
{
    public float speed = 180;

    void Update()
    {
        transform.Rotate(0, 0, -speed * Time.deltaTime);
    }
}
