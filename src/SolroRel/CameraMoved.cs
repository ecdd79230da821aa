/*
 * Callback type receiving the camera's Transform when the camera moves.
 */
using UnityEngine;

namespace SolroRel {
	public delegate void CameraMoved ( Transform cameraTransform );
}
