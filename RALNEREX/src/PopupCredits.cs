/*
 * Scrolls a credits block upward each frame and wraps it back to the start when it passes maxY.
 */
using UnityEngine;

public class PopupCredits : MonoBehaviour
{
    public GameObject content;
    public float speedScroll = 100;
    public float minY = 0;
    public float maxY = 3000;
    public bool pauseScroll;

    void OnEnable()
    {
        // Every enable restarts the scroll from minY.
        content.transform.localPosition = new Vector3(content.transform.localPosition.x, minY,
                content.transform.localPosition.z);
    }

    void Update()
    {
        if (!pauseScroll)
        {
            // The step is scaled by Time.deltaTime, so speedScroll is in units per second
            // regardless of frame rate.
            content.transform.localPosition = new Vector3(content.transform.localPosition.x, content.transform.localPosition.y + speedScroll * Time.deltaTime,
            content.transform.localPosition.z);
        }

        // This check runs even while paused. With the defaults of 100 per second from 0 to 3000,
        // one pass takes about 30 seconds before jumping back to minY.
        if (content.transform.localPosition.y > maxY)
        {
            content.transform.localPosition = new Vector3(content.transform.localPosition.x, minY,
                content.transform.localPosition.z);
        }
    }

    public void PauseAutoScroll()
    {
        pauseScroll = true;
    }

    public void UnpauseAutoScroll()
    {
        pauseScroll = false;
    }
}
