using UnityEngine;

/// <summary>
/// Moves the menu camera one screen (distance) per vertical swipe: a swipe up shows the screen
/// below, a swipe down the one above. swipeup is true while the move is under way, so Limit leaves
/// the camera alone until it ends.
/// </summary>
public class SwipeScreen : MonoBehaviour
{
    public GameObject cam;
    public float distance = 10;
    public float speed = 1;
    public bool swipeup;
    Vector2 touchOrigin = -Vector2.one;
    Vector3 target;

    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touched = Input.touches[0];
            if (touched.phase == TouchPhase.Began)
            {
                touchOrigin = touched.position;
            }
            else if (touched.phase == TouchPhase.Ended && touchOrigin.x >= 0)
            {
                float touchYdelta = touched.position.y - touchOrigin.y;
                touchOrigin.x = -1;
                // Swipes of 40 pixels or less are taps, as in Controller; a swipe during a move is
                // ignored.
                if (Mathf.Abs(touchYdelta) > 40 && !swipeup)
                {
                    target = cam.transform.position + Vector3.up * (touchYdelta > 0 ? -distance : distance);
                    swipeup = true;
                }
            }
        }
        if (swipeup)
        {
            cam.transform.position = Vector3.MoveTowards(cam.transform.position, target, speed);
            swipeup = cam.transform.position != target;
        }
    }
}
