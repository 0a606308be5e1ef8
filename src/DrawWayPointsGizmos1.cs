/*
 * Draws an editor gizmo sphere at this object and at each child transform, joined by red lines in
 * hierarchy order.
 */
using System;
using UnityEngine;

[Serializable]
public class DrawWayPointsGizmos1 : MonoBehaviour
{
	private Vector3 lastWayPoint;

	public DrawWayPointsGizmos1()
	{
	}

	public void Start()
	{
		this.lastWayPoint = this.gameObject.transform.position;
	}

	public void OnDrawGizmos()
	{
		Component[] componentsInChildren = this.gameObject.GetComponentsInChildren(typeof(Transform));
		int i = 0;
		Transform wayPoint;
		for (int length = componentsInChildren.Length; i < length; i++)
		{
			wayPoint = (Transform)componentsInChildren[i];
			Gizmos.DrawSphere(wayPoint.position, 0.2f);
			Gizmos.color = Color.red;
			// lastWayPoint keeps the final position between draws, so each later pass starts with
			// a line from the last child back to this object, closing the loop.
			Gizmos.DrawLine(this.lastWayPoint, wayPoint.position);
			this.lastWayPoint = wayPoint.position;
		}
	}
}
