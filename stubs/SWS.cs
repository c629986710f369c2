// Stand-in for the Simple Waypoint System asset (SWS): splineMove moves its transform along the waypoints of
// its path, one after another, until it is stopped.
using UnityEngine;

namespace SWS
{
	public class PathManager : MonoBehaviour
	{
		public Transform[] waypoints = new Transform[0];
	}

	public class splineMove : MonoBehaviour
	{
		public PathManager pathContainer;
		const float speed = 5;
		int next = -1;

		public void StartMove ()
		{
			next = 0;
		}

		public void Stop ()
		{
			next = -1;
		}

		void Update ()
		{
			if (next < 0 || next >= pathContainer.waypoints.Length)
				return;
			Vector3 target = pathContainer.waypoints[next].position, position = transform.position;
			Vector3 way = new Vector3 (target.x - position.x, target.y - position.y, target.z - position.z);
			float length = (float)System.Math.Sqrt (way.x * way.x + way.y * way.y + way.z * way.z), step = speed * Time.deltaTime;
			if (length <= step) {
				transform.position = target;
				next++;
			} else {
				transform.Translate (way * (step / length));
			}
		}
	}
}
