/*
 * Empty MonoBehaviour: Start and Update have no bodies, so it has no effect.
 */
using UnityEngine;

namespace PSERVER
{
    class pServerTest : MonoBehaviour
    {
        void Start()
        {

        }

        void Update()
        {

        }
    }
}
