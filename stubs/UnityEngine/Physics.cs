// Stand-in for the Unity engine: plain physics (boxes, raycasts, rigidbodies, contacts, triggers, a locked joint); no rendering.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal void GetBounds(out Vector3 min, out Vector3 max)
        {
            min = max = transform.TransformPoint(center - size * 0.5f);
            for (int i = 1; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f);
                Vector3 p = transform.TransformPoint(center + Vector3.Scale(size, corner));
                min = new Vector3(System.MathF.Min(min.x, p.x), System.MathF.Min(min.y, p.y), System.MathF.Min(min.z, p.z));
                max = new Vector3(System.MathF.Max(max.x, p.x), System.MathF.Max(max.y, p.y), System.MathF.Max(max.z, p.z));
            }
        }

        // margin grows this box's bounds on every side.
        internal bool Overlaps(BoxCollider other, float margin)
        {
            // Both boxes are reduced to world-axis-aligned bounds, so rotated boxes can count as
            // overlapping where Unity's exact box test finds a gap.
            GetBounds(out Vector3 a0, out Vector3 a1);
            other.GetBounds(out Vector3 b0, out Vector3 b1);
            a0 -= Vector3.one * margin;
            a1 += Vector3.one * margin;
            return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
        }

        // Slab test in the box's local space; t is the world distance along the unit world direction.
        internal bool Cast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            Vector3 o = transform.InverseTransformPoint(origin);
            Vector3 d = transform.InverseTransformPoint(origin + direction) - o;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, cs = { center.x, center.y, center.z }, ss = { size.x, size.y, size.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            int axis = -1;
            bool parallelOutside = false;
            for (int i = 0; i < 3; i++)
            {
                float min = cs[i] - ss[i] * 0.5f, max = cs[i] + ss[i] * 0.5f;
                if (System.MathF.Abs(ds[i]) < 1e-8f)
                {
                    parallelOutside |= os[i] <= min || os[i] >= max;
                    continue;
                }
                float t0 = System.MathF.Min((min - os[i]) / ds[i], (max - os[i]) / ds[i]);
                float t1 = System.MathF.Max((min - os[i]) / ds[i], (max - os[i]) / ds[i]);
                axis = t0 > near ? i : axis;
                near = System.MathF.Max(near, t0);
                far = System.MathF.Min(far, t1);
            }
            distance = System.MathF.Max(near, 0f);
            normal = Vector3.zero;
            // near < 0 means the origin is inside the box (a small tolerance keeps a point on a face outside).
            if (parallelOutside || axis < 0 || near > far || near < -1e-4f)
            {
                return false;
            }
            float[] n = new float[3];
            n[axis] = -System.MathF.Sign(ds[axis]);
            normal = (transform.rotation * new Vector3(n[0], n[1], n[2])).normalized;
            distance = (transform.TransformPoint(o + d * distance) - origin).magnitude;
            return true;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
    }

    public class Collision
    {
        public Vector3 impulse;
        public GameObject gameObject;
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public Vector3 centerOfMass;
        public bool isKinematic;
        public bool useGravity = true;
        internal Vector3 force, torque, moveTarget, lastPosition;
        internal Quaternion lastRotation;
        internal bool moving, sleeping;
        // Replaced, never changed in place, so a copy made by Instantiate may share them safely.
        internal List<Collider> touching = new List<Collider>(), inside = new List<Collider>();
        internal float contactGap;

        internal Vector3 worldCenterOfMass
        {
            get { return transform.TransformPoint(centerOfMass); }
        }

        public void AddRelativeForce(Vector3 f) { force += transform.TransformDirection(f); }
        public void AddTorque(Vector3 t) { torque += t; }
        public void MovePosition(Vector3 position) { moving = true; moveTarget = position; }
        public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; sleeping = true; }

        public void AddForceAtPosition(Vector3 f, Vector3 position)
        {
            force += f;
            torque += Vector3.Cross(position - worldCenterOfMass, f);
        }

        public Vector3 GetPointVelocity(Vector3 point)
        {
            return velocity + Vector3.Cross(angularVelocity, point - worldCenterOfMass);
        }

        internal void Integrate(float dt)
        {
            lastPosition = transform.position;
            lastRotation = transform.rotation;
            if (moving)
            {
                transform.position = moveTarget;
                moving = false;
            }
            if (!isKinematic && !sleeping)
            {
                velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
                // Torque is divided by mass rather than by an inertia tensor as in Unity. No
                // angular drag applies either, whereas Unity's default angular drag slows
                // spinning.
                angularVelocity += torque / mass * dt;
                float speed = angularVelocity.magnitude;
                if (speed > 0f)
                {
                    Vector3 com = worldCenterOfMass;
                    Quaternion turn = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity);
                    Quaternion q = turn * transform.rotation;
                    float n = System.MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
                    transform.rotation = new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
                    transform.position = com + turn * (transform.position - com);
                }
                transform.position += velocity * dt;
            }
            force = Vector3.zero;
            torque = Vector3.zero;
            // Sleep lasts a single step here, after which gravity applies again; in Unity a
            // sleeping body stays at rest until a force or contact wakes it.
            sleeping = false;
        }
    }

    public enum ConfigurableJointMotion { Locked, Limited, Free }
    public enum RotationDriveMode { XYAndZ, Slerp }
    public enum JointProjectionMode { None, PositionAndRotation }
    public struct SoftJointLimit { public float limit; }
    public struct SoftJointLimitSpring { public float spring, damper; }
    public struct JointDrive { public float positionSpring, positionDamper, maximumForce; }

    public class ConfigurableJoint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor, connectedAnchor;
        public bool autoConfigureConnectedAnchor = true;
        public ConfigurableJointMotion xMotion = ConfigurableJointMotion.Free, yMotion = ConfigurableJointMotion.Free, zMotion = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion angularXMotion = ConfigurableJointMotion.Free, angularYMotion = ConfigurableJointMotion.Free, angularZMotion = ConfigurableJointMotion.Free;
        public SoftJointLimit lowAngularXLimit, highAngularXLimit, angularYLimit;
        public SoftJointLimitSpring angularYZLimitSpring;
        public RotationDriveMode rotationDriveMode;
        public JointDrive angularXDrive;
        public JointProjectionMode projectionMode;
        public bool enableCollision;

        // Only the linear lock does anything: the body's anchor is put on the connected anchor.
        internal void Apply()
        {
            bool locked = xMotion == ConfigurableJointMotion.Locked && yMotion == ConfigurableJointMotion.Locked && zMotion == ConfigurableJointMotion.Locked;
            if (!locked || connectedBody == null)
            {
                return;
            }
            transform.position += connectedBody.transform.TransformPoint(connectedAnchor) - transform.TransformPoint(anchor);
            Rigidbody body = GetComponent<Rigidbody>();
            if (body != null)
            {
                body.velocity = connectedBody.velocity;
            }
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hit, maxDistance);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            Vector3 dir = direction.normalized;
            foreach (BoxCollider box in All<BoxCollider>())
            {
                // Trigger boxes are always skipped, while Unity's Raycast hits triggers by
                // default, and only BoxColliders are tested.
                if (maxDistance > 0f && dir != Vector3.zero && !box.isTrigger && box.Cast(origin, dir, out float distance, out Vector3 normal) && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hit = new RaycastHit { point = origin + dir * distance, normal = normal, distance = distance, collider = box };
                }
            }
            return hit.collider != null;
        }

        static List<T> All<T>() where T : Component
        {
            var found = new List<T>();
            foreach (GameObject go in Engine.scene)
            {
                foreach (Component c in go.components)
                {
                    if (c is T t && go.activeInHierarchy)
                    {
                        found.Add(t);
                    }
                }
            }
            return found;
        }

        internal static void Step()
        {
            All<ConfigurableJoint>().ForEach(joint => joint.Apply());
            List<Rigidbody> bodies = All<Rigidbody>();
            bodies.ForEach(body => body.Integrate(Time.fixedDeltaTime));
            List<BoxCollider> boxes = All<BoxCollider>();
            List<Rigidbody> owners = boxes.ConvertAll(box => box.attachedRigidbody);
            bodies.ForEach(body => Contacts(body, boxes, owners));
            Triggers(bodies, boxes, owners);
        }

        // Colliders that the body's own solid boxes overlap: triggers, or solid boxes without a body.
        static List<Collider> Overlapping(Rigidbody body, List<BoxCollider> boxes, List<Rigidbody> owners, bool triggers, float margin = 0f)
        {
            var found = new List<Collider>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = 0; j < boxes.Count && !boxes[i].isTrigger && ReferenceEquals(owners[i], body); j++)
                {
                    // Solid contacts are sought only against boxes with no Rigidbody, so two
                    // rigidbodies pass through each other, unlike in Unity.
                    bool wanted = triggers ? boxes[j].isTrigger && !ReferenceEquals(owners[j], body) : !boxes[j].isTrigger && owners[j] == null;
                    if (wanted && !found.Contains(boxes[j]) && boxes[i].Overlaps(boxes[j], margin))
                    {
                        found.Add(boxes[j]);
                    }
                }
            }
            return found;
        }

        static void Contacts(Rigidbody body, List<BoxCollider> boxes, List<Rigidbody> owners)
        {
            List<Collider> hits = body.isKinematic ? new List<Collider>() : Overlapping(body, boxes, owners, false);
            if (hits.Count > 0)
            {
                Vector3 impulse = body.velocity * body.mass;
                body.contactGap = (body.transform.position - body.lastPosition).magnitude;
                // Unity's solver pushes bodies apart and applies friction and bounce. Here the
                // body is put back to its pose before this step and stopped, so all its motion for
                // the step is lost.
                body.transform.rotation = body.lastRotation;
                body.transform.position = body.lastPosition;
                body.velocity = Vector3.zero;
                body.angularVelocity = Vector3.zero;
                foreach (Collider other in hits)
                {
                    if (!body.touching.Contains(other))
                    {
                        // Only OnCollisionEnter is sent, and only to the moving body; Unity also
                        // sends OnCollisionStay and OnCollisionExit, and notifies the other object
                        // too. The impulse here is the body's momentum before the stop, not an
                        // impulse applied by a solver.
                        Engine.Send(body.gameObject, "OnCollisionEnter", new Collision { impulse = impulse, gameObject = other.gameObject });
                    }
                }
            }
            // A contact lasts while the body stays within the gap its last stop left, so a body
            // that settles in small hops after a stop gets no second OnCollisionEnter.
            body.touching = Overlapping(body, boxes, owners, false, body.contactGap + 0.001f);
            if (body.touching.Count == 0)
            {
                body.contactGap = 0f;
            }
        }

        static void Triggers(List<Rigidbody> bodies, List<BoxCollider> boxes, List<Rigidbody> owners)
        {
            foreach (Rigidbody body in bodies)
            {
                List<Collider> now = Overlapping(body, boxes, owners, true);
                // No OnTriggerEnter is sent, and messages reach only the body's object; Unity also
                // sends OnTriggerEnter and sends each message to the trigger's object as well.
                now.ForEach(trigger => Engine.Send(body.gameObject, "OnTriggerStay", trigger));
                foreach (Collider trigger in body.inside)
                {
                    if (!now.Contains(trigger))
                    {
                        Engine.Send(body.gameObject, "OnTriggerExit", trigger);
                    }
                }
                body.inside = now;
            }
        }
    }
}
