using UnityEngine;

/// <summary>
/// Attaching this script to a camera will make it show the specified target's content at the desired rectangle.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 sp0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 sp1 = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// Screen y grows upward, so the bottom-right y is the rect origin; e.g. corners at
			// (100,500) and (300,200) on 1000x1000 give (0.1, 0.2, 0.2, 0.3).
			Rect rect = new Rect(sp0.x / Screen.width, sp1.y / Screen.height, (sp1.x - sp0.x) / Screen.width, (sp0.y - sp1.y) / Screen.height);
			// Scaling by rect height keeps content at the size fullSize would show full-screen.
			float size = fullSize * rect.height;
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
