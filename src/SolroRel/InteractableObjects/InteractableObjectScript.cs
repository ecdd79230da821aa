using UnityEngine;

namespace SolroRel.InteractableObjects {
	/// <summary>
	/// An object on the board that a unit can interact with.
	/// </summary>
	public class InteractableObjectScript : MonoBehaviour {
	}
}
