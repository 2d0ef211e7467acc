/*
 * Shared helpers for component tests: a 30 fps frame step, object and material factories, and
 * near-equality checks.
 */
using UnityEngine;
using Xunit;

// Helpers for the component tests: new objects and materials, frame time, near positions and rotations.
static class Kit
{
    public const float Frame = 1f / 30f;
    public static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();
    /// <summary>
    /// The object is made inactive before AddComponent, so the component's Awake does not run yet.
    /// </summary>
    public static T Inactive<T>() where T : Component { var go = new GameObject(typeof(T).Name); go.SetActive(false); return go.AddComponent<T>(); }
    public static Material Mat() => new Material(Shader.Find("Standard"));
    public static void V(Vector3 e, Vector3 a, float tol = .01f) => Assert.True(Vector3.Distance(e, a) < tol, $"got {a.x} {a.y} {a.z}");
    /// <summary>
    /// Compares the absolute dot product, so a rotation and its negated quaternion both pass.
    /// </summary>
    public static void R(Vector3 e, Quaternion q) => Assert.True(Mathf.Abs(Quaternion.Dot(Quaternion.Euler(e), q)) > .9999f, $"got {q.eulerAngles.x} {q.eulerAngles.y} {q.eulerAngles.z}");
}
