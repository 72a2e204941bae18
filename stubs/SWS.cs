// Stand-in for the SWS waypoint-mover asset package, not the package: a path of waypoints, and a
// mover that walks its object along one.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;
    }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 2;
        public bool runEnd;
        bool moving;
        bool paused;
        int next;

        public void StartMove()
        {
            next = 0;
            moving = true;
            paused = false;
        }

        public void Pause()
        {
            paused = true;
        }

        public void Resume()
        {
            paused = false;
        }

        /// <summary>
        /// Faces the next waypoint and moves toward it at speed; at the last one the run ends.
        /// </summary>
        void Update()
        {
            if (moving && !paused)
            {
                Transform point = pathContainer.waypoints[next];
                transform.LookAt(point);
                transform.position = Vector3.MoveTowards(transform.position, point.position, speed * Time.deltaTime);
                if (transform.position == point.position && ++next == pathContainer.waypoints.Length)
                {
                    moving = false;
                    runEnd = true;
                }
            }
        }
    }
}
