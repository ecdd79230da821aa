/*
 * Names the icons IconManager.GetIcon looks up; an id with no entry in its list yields a null
 * sprite.
 */
namespace SolroRel.UI
{
    public enum IconID
    {
        Heart,
        HeartPlus,
        HeartMinus,
        Armor,
        ArmorMinus,
        Shield,
        Movement,
        MovementMinus,
        StarPlus,
        StarMinus,
        Fire,
        Poison,
        Bleed,
        Scatter,
        Nullify,
        FireNullify,
        PoisonNullify,
        BleedNullify
    }
}
