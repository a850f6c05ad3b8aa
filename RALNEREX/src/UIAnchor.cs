/*
 * Pins a UI element to a world-space target. Each LateUpdate projects the target point through the
 * main camera and converts it into the canvas's local units. isDamage adds a random jitter to the
 * anchor point once, at Start. translateOffset eases in an extra displacement over frames.
 */
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    [HideInInspector]
    public bool isDamage;


	public Transform objectToFollow;			// Target the gui item will be projected onto
	public Vector3 localOffset;			// Local space offset for the object
	public Vector3 screenOffset;		// Screen space offset (after calculations are made)


	private RectTransform _myCanvas;

	[SerializeField] private Vector3 translateOffset;
	Vector3 curOffset = Vector3.zero;
	void Start()
	{
		if (_myCanvas == null)
		{
			_myCanvas = GetComponentInParent<Canvas>().GetComponent<RectTransform>();
		}
        if (isDamage)
        {
            localOffset = new Vector3(localOffset.x + Random.Range(-0.5f, +0.5f), localOffset.y + Random.Range(0, 0.2f), localOffset.z);
        }
	}

	/// <summary>
	/// LateUpdate runs after Update, so the target's movement for this frame is already applied.
	/// </summary>
	void LateUpdate()
	{
		if (objectToFollow != null)
		{
			Vector3 worldPosition = objectToFollow.TransformPoint(localOffset);

			Vector3 screenPoint = Camera.main.WorldToViewportPoint(worldPosition);
			// Recenters the viewport so (0.5, 0.5) maps to 0. Example: viewport (0.75, 0.5)
			// becomes (0.25, 0), which on a 1920 by 1080 canvas rect scales to (480, 0) from the
			// center.
			screenPoint -= 0.5f * Vector3.one;
			screenPoint.z = 0;

			var rect = _myCanvas.rect;
			screenPoint.x *= rect.width;
			screenPoint.y *= rect.height;

			transform.localPosition = screenPoint + screenOffset;
			if (translateOffset != Vector3.zero)
			{
				// Covers 10% of the remaining gap each frame, so the easing speed depends on frame
				// rate.
				curOffset = Vector3.Lerp(curOffset, translateOffset, 0.1f);
				transform.localPosition += curOffset;
			}
		}
	}

}
