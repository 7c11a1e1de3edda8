/*
 * Listens for 2D trigger entries and tests the entering collider's tag against Player.
 */
using UnityEngine;

namespace UnityStandardAssets.Copy._2D
{
    public class Restarter : MonoBehaviour
    {
        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.tag == "Player")
            {
            }
        }
    }
}
