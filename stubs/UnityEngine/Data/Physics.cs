// Stand-in for the Unity engine (UnityEngine): not the engine; lets the scripts run without it.
namespace UnityEngine
{
    // No physics engine runs: colliders and bodies only hold their settings.
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public bool convex;
    }

    public class Rigidbody : Component
    {
        // The engine's fixed step, over which a force (ForceMode.Force) acts.
        const float fixedDeltaTime = 0.02f;

        public bool useGravity = true;
        public float mass = 1f;
        public Vector3 velocity;

        public void AddForce(Vector3 force) { velocity += force / mass * fixedDeltaTime; }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
    }
}
