/*
 * Shows an aim marker and a line pointing along the object's negative up axis while the player
 * aims.
 */
using UnityEngine;

public class InputAimer : MonoBehaviour
{
	public GameObject aimTargetPrefab;

	private GameObject aimTarget;
	private LineRenderer lineRenderer;

	private void Awake()
	{
		aimTarget = Instantiate(aimTargetPrefab);
		lineRenderer = GetComponent<LineRenderer>();

		DisableAimTarget();
	}

	public void DisableAimTarget()
	{
		aimTarget.gameObject.SetActive(false);
		lineRenderer.enabled = false;
	}

	public void EnableAimTarget()
	{
		aimTarget.gameObject.SetActive(true);
		lineRenderer.enabled = true;
	}

	public void SetAimTargetPosition(Vector2 position)
	{
		lineRenderer.SetPosition(0, transform.position);
		lineRenderer.SetPosition(1, transform.position - transform.up * 30f);
		float distanceToInputPosition = (position.ToVector3() - transform.position).magnitude;
		// The marker sits on that line at the same distance as the input point, so input 5 units
		// away in any direction puts it 5 units along negative up.
		aimTarget.transform.position = transform.position - transform.up * distanceToInputPosition;
	}
}
