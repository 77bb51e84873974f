/*
 * Drags this object vertically with the cursor and keeps it sliding with decaying speed after a
 * fast release. It clamps the object so its renderers' extent stays between limits measured from
 * the screen edges. Start measures the bounds and sets the limits, then LateUpdate acts on
 * CursorUtils' hit state each frame.
 */
using UnityEngine;

public class VerticalScroller : MonoBehaviour {

	#region public properties
	public float			minBound						= -10;
	public float			maxBound						= 10;
	#endregion

	#region private properties
	private float 			SCROLL_SPEED					= 0.015f;
	private float 			INERTIA_DURATION				= 2.0f;
	private float 			MIN_DELTA_POSITION				= 0.7f;
	private int				MIN_DELTA_POS_AUTOSCROLL		= 5;

	private bool			moved;
	private	bool			stop;
	private float			scrollVelocity;
	private Bounds			bounds;
	private float			vel;
	private Camera			hudCam;
	#endregion

	#region public variables
	[HideInInspector]
	public float			initialPosY;
	#endregion

	void Start () {
		hudCam = Utils.getCamera("HudCam");
		bounds = new Bounds(transform.position, Vector3.zero);

		Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
		foreach (Renderer r in renderers) {
			bounds.Encapsulate(r.bounds);
		}
		// The clamp in LateUpdate turns the bounds back into world points, so they are kept local.
		bounds.SetMinMax(transform.InverseTransformPoint(bounds.min), transform.InverseTransformPoint(bounds.max));

		// minBound becomes the screen bottom's world Y plus the Inspector value, and maxBound the
		// top minus it; for example, a bottom at -5 with minBound 1 gives -4.
		minBound = hudCam.ScreenToWorldPoint(new Vector3(0, 0, CursorUtils.distanceFromCam(gameObject, hudCam))).y + minBound;
		maxBound = hudCam.ScreenToWorldPoint(new Vector3(0, Screen.height, CursorUtils.distanceFromCam(gameObject, hudCam))).y - maxBound;

		scrollTo(initialPosY);
	}

	private void scrollTo(float posY) {
		transform.position = new Vector3(transform.position.x, posY, transform.position.z);
	}

	public bool isMoved() {
		return moved;
	}

	public void stopIt(bool stopStatus) {
		stop = stopStatus;
	}

	// Update is called once per frame, after any movement of gameobject
	void LateUpdate () {
		// if fingers moving
		if (CursorUtils.hitState() == CursorUtils.HitState.DownNoChange) {
			// and moved far away
			if (Mathf.Abs(CursorUtils.deltaPosition().y) >= MIN_DELTA_POSITION) {
				moved = true;
				
				// Scales the delta by this frame's time over the cursor's interval; a zero
				// interval can give NaN or infinity, which is replaced by a fixed step.
				float scroll = CursorUtils.deltaPosition().y * (Time.deltaTime / CursorUtils.deltaTime()) * SCROLL_SPEED;
				if (float.IsNaN(scroll) || float.IsInfinity(scroll)) {
					scroll = SCROLL_SPEED;
				}
				
				if (!stop)
					transform.position += new Vector3(0, scroll, 0);
			}
		// else if finger up (released)
		} else if (CursorUtils.hitState() == CursorUtils.HitState.Up) {
			// if fast moved
			if (Mathf.Abs(CursorUtils.deltaPosition().y) >= MIN_DELTA_POS_AUTOSCROLL) {
				// A release keeps momentum only if the last delta reached 5; slower releases stop
				// dead.
				scrollVelocity = CursorUtils.deltaPosition().y * 100.0f;
			} else {
				scrollVelocity = 0;
			}
		// else if no finger touch
		} else if (CursorUtils.hitState() == CursorUtils.HitState.UpNoChange) {
			moved = false;
			
			if (scrollVelocity != 0) {
				// SmoothDamp eases the speed toward zero over about INERTIA_DURATION seconds, with
				// vel carrying its rate between frames.
				scrollVelocity = Mathf.SmoothDamp(scrollVelocity, 0, ref vel, INERTIA_DURATION);
				
				if (!stop)
					transform.position += new Vector3(0, scrollVelocity * Time.deltaTime * SCROLL_SPEED, 0);
			}
		}

		// keep inside playzone bounds
		if (transform.TransformPoint(bounds.min).y > minBound) {
			// If the content's bottom is above minBound, it moves down by the gap, and reaching a
			// limit also kills momentum.
			float y = transform.TransformPoint(bounds.min).y - minBound;

			if (!stop)
				transform.position -= new Vector3(0, y, 0);

			scrollVelocity = 0;
		}
		// If the content is shorter than the range, both checks fire, and this top alignment,
		// applied second, wins.
		if (transform.TransformPoint(bounds.max).y < maxBound) {
			float y = maxBound - transform.TransformPoint(bounds.max).y;

			if (!stop)
				transform.position += new Vector3(0, y, 0);

			scrollVelocity = 0;
		}
	}
}
