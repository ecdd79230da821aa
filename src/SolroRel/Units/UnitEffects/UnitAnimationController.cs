using SolroRel.Abilities;
using UnityEngine;

namespace SolroRel.Units.UnitEffects
{
    /// <summary>
    /// Drives the unit model's Animator: each animation type is an Animator parameter of the same name.
    /// </summary>
    public class UnitAnimationController : MonoBehaviour
    {
        private Animator _animator;

        public void Setup(Animator animator)
        {
            _animator = animator;
        }

        public void SetAnimTrigger(CharacterAnimationType animationType)
        {
            _animator.SetTrigger(animationType.ToString());
        }

        public void SetAnimBool(CharacterAnimationType animationType, bool value)
        {
            _animator.SetBool(animationType.ToString(), value);
        }
    }
}
