/*
 * Marks a miss when the spawned ball enters this trigger, only if no miss or out has been counted.
 */
using UnityEngine;
using System;

[Serializable]
public class miss_script : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Ball(Clone)" && Global.miss_count == 0 && Global.out_count == 0)
        {
            Global.ismiss = true;
            Global.miss_count += 1;
        }
    }
}
