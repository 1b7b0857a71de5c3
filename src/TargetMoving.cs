using UnityEngine;

[System.Serializable]
public class TargetMoving : MonoBehaviour
{
    public bool goOtherDirection;
    public float speed = 10;
    public AudioClip hitSounds;
    public void Start()
    {
    }
    /// <summary>
    /// Moves along world X at speed units per second and reverses when past +25 or -25, so it
    /// sweeps back and forth. Since the check comes after the move, it can pass the bound by one
    /// frame's step.
    /// </summary>
    public void Update()
    {
        if (goOtherDirection)
            transform.Translate(new Vector3(-Time.deltaTime * speed, 0, 0), Space.World);
        else
            transform.Translate(new Vector3(Time.deltaTime * speed, 0, 0), Space.World);
        if (transform.position.x > 25)
            goOtherDirection = true;
        else
            if (transform.position.x < -25)
                goOtherDirection = false;
    }
    public void OnTriggerEnter(Collider other)
    {
        // Only the instantiated ball, named "Ball(Clone)", counts as a hit. Any other collider is
        // ignored.
        if (other.gameObject.name == "Ball(Clone)")
        {
            Global.isclock = true;
        }
    }
}
