/*
 * Makes a fish wander around its start position. Every 5 to 9 seconds RandomMove picks a new
 * heading and random speeds. Each frame Update turns toward that heading and swims forward. When
 * the fish is farther from the start than range, the heading is replaced by one pointing back at
 * the start.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[ExecuteInEditMode]
public class Fish : MonoBehaviour
{
    /// <summary>
    /// Base values. The current speeds are drawn between half and double these, so speed 1 gives
    /// 0.5 to 2.
    /// </summary>
    [SerializeField] public MovementInfo Movement = new MovementInfo() {speed = 1f, rotSpeed = 1f};
    [Serializable]
    public class MovementInfo
    {
        public float speed;
        public Quaternion TargetRotation;
        [HideInInspector] public UnityEngine.Vector3 startPos;
        public Transform Target;
        public float StopDistance;
        public float rotSpeed = 1f;
        public MovementInfo Clone()
        {
            return this.MemberwiseClone() as MovementInfo;
        }
    }

    public Vector2 ScreenPostion; 

    private MovementInfo currentMoveInfo = new MovementInfo();
    public float range = 3f;
    void Start()
    {
        Invoke("RandomMove", 0f);
        // The wander centre is fixed at the position the fish has at Start.
        Movement.startPos = transform.position;
    }
    void RandomMove()
    {
        currentMoveInfo.rotSpeed = Random.Range(Movement.rotSpeed / 2, Movement.rotSpeed * 2);
        currentMoveInfo.speed = Random.Range(Movement.speed / 2, Movement.speed * 2);
        currentMoveInfo.TargetRotation = Quaternion.Euler(0, Random.Range(0, 360),0);
        // The integer overload of Random.Range excludes its maximum, so the next pick comes after
        // 5 to 9 whole seconds.
        Invoke("RandomMove", Random.Range(5, 10));
    }
    void Update()
    {
      
        if (UnityEngine.Vector3.Distance(transform.position, Movement.startPos) > range)
        {
            // The heading is recomputed toward the start each frame while outside range. Once back
            // inside, the last heading stays until the next RandomMove.
            currentMoveInfo.TargetRotation = Quaternion.LookRotation(Movement.startPos - transform.position);
        }
        transform.rotation = Quaternion.Slerp(transform.rotation, currentMoveInfo.TargetRotation, Time.deltaTime* currentMoveInfo.rotSpeed);
        // Moves along the current forward at the chosen speed, so the path curves as the Slerp
        // turns the fish.
        transform.Translate(transform.forward * Time.deltaTime * currentMoveInfo.speed, Space.World);
       
    }
    private void OnDrawGizmos()
    {
        // Draws the range sphere around the start so the wander area is visible in the editor.
        Gizmos.DrawWireSphere(Movement.startPos,range);
    }
}
