/*
 * Engine stand-in, not the engine: plain physics (every collider a sphere, gravity, a ground at
 * height 0 that stops a body), a perspective camera, and sound and renderers with no device: a
 * sound prints a line naming its clip.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    /// <summary>
    /// Unity's ForceMode has four modes, adding Acceleration and VelocityChange; this stub has only
    /// Force and Impulse.
    /// </summary>
    public enum ForceMode { Force, Impulse }

    public class Collider : Component {
    }

    public class SphereCollider : Collider {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component {
        public float mass = 1;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        Vector3 Change(Vector3 force, ForceMode mode) {
            return (mode == ForceMode.Impulse ? force : force * Time.deltaTime) / mass;
        }

        public void AddForce(Vector3 force, ForceMode mode) { velocity += Change(force, mode); }
        public void AddTorque(Vector3 torque, ForceMode mode) { angularVelocity += Change(torque, mode); }

        // Pushes away from a centre upwardsModifier units below the blast, with a force that falls
        // off linearly from the blast to nothing at the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode = ForceMode.Force) {
            var distance = Vector3.Distance(transform.position, explosionPosition);
            if (distance >= explosionRadius) return;
            var centre = explosionPosition - Vector3.up * upwardsModifier;
            var direction = (transform.position - centre).normalized;
            AddForce(direction * explosionForce * (1 - distance / explosionRadius), mode);
        }

        /// <summary>
        /// Gravity here is a fixed 9.81 and angularVelocity is never applied, so a body never
        /// turns, unlike Unity, where gravity comes from the settable Physics.gravity and a
        /// rigidbody rotates by its angular velocity.
        /// </summary>
        internal void Simulate() {
            velocity.y -= 9.81f * Time.deltaTime;
            var position = transform.position + velocity * Time.deltaTime;
            var sphere = (SphereCollider)collider;
            var ground = sphere != null ? sphere.radius : 0;
            if (position.y < ground) {
                position.y = ground;
                velocity = Vector3.zero;
            }
            transform.position = position;
        }
    }

    public struct Ray {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit {
        public Collider collider;
        public float distance;

        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics {
        static IEnumerable<SphereCollider> Colliders() {
            return Engine.Objects().SelectMany(o => o.components.OfType<SphereCollider>()).ToList();
        }

        // The nearest collider the ray enters within distance; one around the origin is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
            hitInfo = new RaycastHit();
            foreach (var c in Colliders()) {
                var toCentre = c.transform.position - ray.origin;
                var along = Vector3.Dot(toCentre, ray.direction);
                var square = Vector3.Dot(toCentre, toCentre) - along * along;
                if (toCentre.magnitude <= c.radius || along < 0 || square > c.radius * c.radius) continue;
                var t = along - (float)Math.Sqrt(c.radius * c.radius - square);
                if (t <= distance && (hitInfo.collider == null || t < hitInfo.distance)) {
                    hitInfo.collider = c;
                    hitInfo.distance = t;
                }
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) {
            return Colliders().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray<Collider>();
        }
    }

    public class Camera : Behaviour {
        // A vertical field of view of 60 degrees.
        const float fieldOfView = 60;

        public static Camera main {
            get {
                foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera")) {
                    var camera = (Camera)go.GetComponent(typeof(Camera));
                    if (camera != null && camera.enabled) return camera;
                }
                return null;
            }
        }

        float Tan() { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }
        float Aspect() { return (float)Screen.width / Screen.height; }

        // The direction, in the camera's own space, through a screen point, one unit ahead.
        Vector3 Ahead(Vector3 p) {
            return new Vector3((p.x / Screen.width * 2 - 1) * Tan() * Aspect(), (p.y / Screen.height * 2 - 1) * Tan(), 1);
        }

        public Ray ScreenPointToRay(Vector3 position) {
            return new Ray(transform.position, transform.rotation * Ahead(position));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) {
            return transform.position + transform.rotation * (Ahead(position) * position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) {
            var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((p.x / p.z / (Tan() * Aspect()) + 1) / 2 * Screen.width, (p.y / p.z / Tan() + 1) / 2 * Screen.height, p.z);
        }
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        public float volume = 1;

        /// <summary>
        /// volumeScale and volume are both ignored here, while Unity scales the clip's loudness by
        /// them.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) {
            Console.WriteLine("sound " + clip.name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
            Console.WriteLine("sound " + clip.name + " at " + position);
        }
    }

    public class Renderer : Component {
        public bool enabled = true;
    }
}
