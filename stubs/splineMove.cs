// Stand-in for SWS's splineMove, the waypoint-movement asset: moves its object along its
// waypoints at its speed and sets myObj when it reaches the end.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Vector3[] waypoints = new Vector3[0];
        public float speed = 5f;
        public bool myObj;
        int current;

        void Update()
        {
            if (current < waypoints.Length)
            {
                transform.position = Vector3.MoveTowards(transform.position, waypoints[current], speed * Time.deltaTime);
                if (transform.position == waypoints[current] && ++current == waypoints.Length)
                {
                    myObj = true;
                }
            }
        }
    }
}
