// Stand-in for the Unity engine's Camera (a plain perspective, no rendering), written for this project.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// These are fixed at Unity's defaults, while real cameras can change both.
        /// </summary>
        const float FieldOfView = 60f, NearClipPlane = 0.3f;
        static float Aspect => Screen.height == 0 ? 1f : (float)Screen.width / Screen.height;

        // The first enabled camera tagged MainCamera on an active object, else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var c in Engine.components)
                    if (c is Camera cam && !cam.destroyed && cam.enabled && cam.gameObject.activeInHierarchy)
                    {
                        if (cam.gameObject.tag == "MainCamera") return cam;
                        // Unity returns null when no camera is tagged MainCamera. This stub falls
                        // back to the first enabled one.
                        if (first == null) first = cam;
                    }
                return first;
            }
        }

        static float TanHalf => (float)Math.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad);

        static Vector3 ViewDirection(Vector3 screen)
        {
            float nx = screen.x / Screen.width * 2f - 1f, ny = screen.y / Screen.height * 2f - 1f;
            return new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1f);
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            var t = transform;
            Vector3 v = ViewDirection(pos);
            return new Ray(t.position + t.rotation * (v * NearClipPlane), t.rotation * v);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            var t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (world - t.position);
            float z = Math.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
            float sx = local.x / (z * TanHalf * Aspect), sy = local.y / (z * TanHalf);
            return new Vector3((sx + 1f) * 0.5f * Screen.width, (sy + 1f) * 0.5f * Screen.height, local.z);
        }
    }
}
