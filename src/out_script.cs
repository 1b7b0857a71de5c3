/*
 * Marks an out on the ball's first collision if no out or miss is counted yet. On leaving a
 * collision, this body is pushed down for 0.3 seconds and then stopped.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class out_script : MonoBehaviour
{
    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "Ball(Clone)" && Global.out_count == 0 && Global.miss_count == 0)
        {
            Global.isout = true;
            Global.out_count += 1;
        }
    }
    public IEnumerator OnCollisionExit(Collision collisionInfo)
    {
        // Takes 10 from this object's vertical velocity, then after the wait sets all its velocity
        // to zero.
        rigidbody.velocity = new Vector3(rigidbody.velocity.x, rigidbody.velocity.y - 10, rigidbody.velocity.z);
        yield return new WaitForSeconds(0.3f);
        rigidbody.velocity = Vector3.zero;
    }
}
