using UnityEngine;

namespace Generic
{
    /// <summary>
    /// Simple Look At Camera script that tells an object to always look at the camera.
    /// </summary>
    public class LookAtCamera : MonoBehaviour
    {
        [SerializeField]
        private Camera _camera;
        [SerializeField]
        private bool _flipTransform = false;

        private void Update()
        {
            if (_camera != null)
            {
                if(!_flipTransform)
                {
                    this.transform.LookAt(_camera.transform);
                }
                else
                {
                    // Looks at the point mirrored through the object away from the camera, so the
                    // forward axis points away and the object faces the camera with a flipped
                    // front.
                    this.transform.LookAt(2 * this.transform.position - _camera.transform.position);
                }
            }
        }
    }
}
