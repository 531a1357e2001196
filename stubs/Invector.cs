// Stand-in for the Invector third-person controller asset (not on NuGet): a character's health
// and death, the controller's grounded state, and the sphere sensor's kill in its radius.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace Invector.CharacterController
{
    public class vCharacter : MonoBehaviour
    {
        public UnityEvent onDead = new UnityEvent();
        float health = 100;
        bool isDead;

        /// <summary>The first time it reaches 0 or below, the character dies and raises onDead once.</summary>
        public float currentHealth
        {
            get => health;
            set
            {
                health = value;
                if (health > 0 || isDead) return;
                isDead = true;
                onDead.Invoke();
            }
        }
    }

    public class vThirdPersonController : vCharacter
    {
        public bool isGrounded => Math.Abs(transform.position.y) <= 0.05f;
    }

    public class v_AISphereSensor : MonoBehaviour
    {
        public float radius = 10;

        public void Killinradius()
        {
            foreach (var enemy in PlayerLoop.Live<vCharacter>().Where(c => c.tag == "Enemy"
                && Vector3.Distance(c.transform.position, transform.position) <= radius))
                enemy.currentHealth = 0;
        }
    }
}
