// Stand-in for 2D Toolkit's cameras tk2dCamera, tk2dCameraSettings, tk2dCameraAnchor and tk2dUICamera (plug-in not
// shipped): the pixel-perfect camera exposes its Unity camera, target resolution and pixels per meter; an anchor keeps
// the camera and corner it is pinned to.
using System;
using UnityEngine;

[Serializable]
public class tk2dCameraSettings
{
	public float orthographicPixelsPerMeter = 100;
}

public class tk2dCamera : MonoBehaviour
{
	static tk2dCamera inst;

	[SerializeField] tk2dCameraSettings cameraSettings = new tk2dCameraSettings();

	// The first active tk2dCamera.
	public static tk2dCamera Instance
	{
		get
		{
			if (inst == null) inst = FindObjectOfType<tk2dCamera>();
			return inst;
		}
	}

	public tk2dCameraSettings CameraSettings { get { return cameraSettings; } }

	public Camera ScreenCamera { get { return GetComponent<Camera>(); } }

	// Resolution the game is laid out for: the current screen.
	public Vector2 TargetResolution { get { return new Vector2(Screen.width, Screen.height); } }

	void Awake()
	{
		if (inst == null) inst = this;
	}
}

public class tk2dCameraAnchor : MonoBehaviour
{
	[SerializeField] Camera anchorCamera;
	[SerializeField] tk2dBaseSprite.Anchor anchor = tk2dBaseSprite.Anchor.UpperLeft;

	public Camera AnchorCamera
	{
		get { return anchorCamera; }
		set { anchorCamera = value; }
	}

	public tk2dBaseSprite.Anchor AnchorPoint
	{
		get { return anchor; }
		set { anchor = value; }
	}
}

// Marks a camera whose view receives UI touches.
public class tk2dUICamera : MonoBehaviour
{
}
