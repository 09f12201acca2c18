/*
 * Shakes a transform around the local position it had when enabled. Once more than shakeSpeed
 * seconds have built up, it jumps to a random offset within shakeAmount and lowers shakeDuration;
 * at zero it snaps back.
 */
using UnityEngine;

public class CameraJump : MonoBehaviour
{
	public Transform camTransform;

	public float shakeDuration = 60f;

	public float shakeAmount = 1f;

	public float decreaseFactor;

	public float shakeSpeed = 0.07f;

	private float ActReTime;

	private Vector3 originalPos;

	private void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}

	private void OnEnable()
	{
		originalPos = camTransform.localPosition;
	}

	private void Update()
	{
		ActReTime += Time.deltaTime;
		if (ActReTime > shakeSpeed)
		{
			if (shakeDuration > 0f)
			{
				camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
				// Only the last frame's deltaTime times decreaseFactor is subtracted, not the
				// whole interval; if decreaseFactor is 0 the shake never ends.
				shakeDuration -= Time.deltaTime * decreaseFactor;
			}
			else
			{
				shakeDuration = 0f;
				camTransform.localPosition = originalPos;
			}
			ActReTime = 0f;
		}
	}
}
