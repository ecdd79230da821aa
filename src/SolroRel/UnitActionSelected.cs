/*
 * Callback type receiving the unit action that was selected.
 */
using SolroRel.Units.UnitActions;

namespace SolroRel {
    public delegate void UnitActionSelected(UnitAction unitAction);

}
