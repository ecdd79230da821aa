/*
 * The board-facing view of a unit: its root and graphics positions, portrait, rank, selection
 * state and the events CombatObject raises. The lowercase transform member matches MonoBehaviour's
 * own property, so a MonoBehaviour implementing this satisfies it.
 */
using UnityEngine;

namespace SolroRel.Units
{
    public interface IUnitScript : ICombatObject
    {
        Transform transform { get; }
        GameObject GameObject { get; }
        Transform UnitGraphicsTransform { get; }
        Vector3 WorldPos { get; }
        Vector3 GraphicsPos { get; }
        Sprite UnitPortrait { get; }
        UnitRank Rank { get; }
        bool Selected { get; }
        bool MouseOver { get; }

        event StatsChanged OnStatsChanged;
        event UnitHasDied OnUnitDied;
        event UnitWasRemoved OnUnitWasRemoved;
        event SetActive OnSetActive;
        event MouseOver OnMouseOver;
        event Selected OnSelected;
        event Focused WasFocused;

        void SetPosition(Vector3 pos);
        void SetSquare(ISquareScript squareScript);
        void AdjustAggro(int aggroAmount);
        void CommittedToActivation();
        void ActivationComplete();
    }
}
