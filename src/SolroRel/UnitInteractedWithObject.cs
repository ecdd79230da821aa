/*
 * Callback type receiving a unit script and the interactable object it used.
 */
using SolroRel.Abilities;
using SolroRel.InteractableObjects;
using SolroRel.Units;

namespace SolroRel {
	public delegate void UnitInteractedWithObject ( IUnitScript unit, InteractableObjectScript interactableObject );
}
