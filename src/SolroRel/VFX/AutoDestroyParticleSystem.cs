/*
 * Watches a particle system and, once it has finished, either deactivates its object, destroys the
 * root of its hierarchy, or destroys just this object, checking the two flags in that order. The
 * check restarts each time the object is enabled, so an object that is deactivated and reused is
 * watched again.
 */
using UnityEngine;
using System.Collections;

namespace SolroRel.VFX
{
    /// <summary>
    /// Removes a particle GameObject when the particle is done.
    /// </summary>
    [RequireComponent(typeof(ParticleSystem))]
    public class AutoDestroyParticleSystem : MonoBehaviour
    {
        [SerializeField]
        protected bool onlyDeactivate;
        [SerializeField]
        protected bool destroyParent;

        void OnEnable()
        {
            StartCoroutine(CheckIfAlive());
        }

        IEnumerator CheckIfAlive()
        {
            ParticleSystem ps = this.GetComponentInChildren<ParticleSystem>();

            while(ps != null)
            {
                // The check polls every half second. A system counts as done only when neither it
                // nor its children are alive and it holds no particles.
                yield return new WaitForSeconds(0.5f);
                
                if(!ps.IsAlive(true) && ps.particleCount == 0)
                {
                    if(onlyDeactivate)
                    {
                        this.gameObject.SetActive(false);
                    }
                    else if(destroyParent)
                    {
                        Destroy(this.gameObject.transform.root.gameObject);
                    }
                    else
                    {
                        Destroy(this.gameObject);
                    }

                    break;
                }
            }
        }

    }
}
