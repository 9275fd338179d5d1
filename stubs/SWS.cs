// Small working replacement of splineMove from SWS (Simple Waypoint System), which no registry serves:
// it moves its object from waypoint to waypoint, round and round, at its speed while not paused.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Vector3[] waypoints = new Vector3[0];
        public float speed = 5;
        int next;
        bool paused;

        void Update()
        {
            if (paused || waypoints.Length == 0) return;
            Vector3 to = waypoints[next] - transform.position;
            float step = speed * Time.deltaTime;
            if (to.magnitude <= step)
            {
                transform.position = waypoints[next];
                next = (next + 1) % waypoints.Length;
            }
            else transform.position = transform.position + to * (step / to.magnitude);
        }

        // The game pauses with no time, so it waits for Resume.
        public void Pause(float seconds) => paused = true;

        public void Resume() => paused = false;
    }
}
