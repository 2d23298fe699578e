using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Chases the nearest player or walks to the centre, and attacks players and destroyable objects in
/// front. The NavMeshAgent and NavMeshObstacle are kept mutually exclusive.
/// </summary>
[RequireComponent(typeof(NavMeshAgent))]
public class ZombieMovementController : MonoBehaviour
{
    public float focusOnTargetRange = 5;                        // Ile metrów musi być pomiędzy Zombiakiem a Graczem żebyu Zombiak przerwał swoją akcję
    public float lostFocusOnTargetRange = 7;                    // Ile metrów musi być pomiędzy Zombiakiem a Graczem żeby Zombiak zaczął Gracza gonić
    public float attackMeleeRange = 1;                          // Ile potrzeba metrów do wykonania animacji Attack
    public float attackMeleeApplyDamageRange = 1.6f;            // Ile metrów potrzeba żeby zadać graczowi damage

    public bool goToMiddle = false;                             // Czy zombie ma iść do środka. Używane przez Spawner z GameSystem.cs
    public bool attackAnimation = false;                        // Czy zombie wykonuje atak

    GameObject target = null;
    DestroyableObject destroyableObjectTarget = null;
    Vector3 prevDestinationPos;

    NavMeshAgent navMeshAgent;
    Zombie zombie;
    Animator animator;

    // Wektor do którego zaczyna obracać się zombie używane w ZombieIsRotating()
    Quaternion? rotateToTarget = null;

    public bool zombieAttackEnded = false;
    bool stopMovement = false;

    NavMeshObstacle navMeshObstacle;
    Rigidbody rb;

    void Start()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
        zombie = GetComponent<Zombie>();
        animator = GetComponent<Animator>();

        prevDestinationPos = transform.position;

        zombie.OnZombieDeath += OnZombieDeath;

        navMeshObstacle = GetComponent<NavMeshObstacle>();
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        if (!zombie.IsAlive()) return;

        #region Zombie Rotating
        // Obracanie do Obranego celu
        if (rotateToTarget.HasValue)
        {
            var begin = transform.rotation;
            var end = rotateToTarget.Value;

            float angle = Quaternion.Angle(begin, end);

            if (angle > 5f)
            {
                // The interpolation factor is scaled by the remaining angle, giving about 180
                // degrees per second. For example, at 90 degrees and a deltaTime of 0.02, t is
                // 0.04, which turns 3.6 degrees. Below 5 degrees it snaps and stops rotating.
                transform.rotation = Quaternion.Slerp(begin, end, 180f * Time.deltaTime / angle);
            }
            else
            {
                transform.rotation = rotateToTarget.Value;
                rotateToTarget = null;
            }
        }
        #endregion

        #region Stopping Agent
        // Zatrzymywanie navMeshAgent, jeżeli coś (target) jest wystarczająco blisko
        if (navMeshAgent.enabled && target && Vector3.Distance(target.transform.position, transform.position) <= navMeshAgent.stoppingDistance)
        {
            navMeshAgent.Stop();
        }
        #endregion

        // zombieAttackEnded is set on attack state exit and cleared at the end of Update, so this
        // branch runs for one frame after each attack.
        if (zombieAttackEnded)
        {
            destroyableObjectTarget = null;
            // Rotation is unfrozen while attacking and refrozen here once the attack ends.
            rb.constraints = RigidbodyConstraints.FreezeRotation;
            stopMovement = false;
        }

        if (!zombie.IsAlive()) return;

        // Hysteresis: a target is acquired under focusOnTargetRange (5) but dropped only beyond
        // lostFocusOnTargetRange (7), so the zombie does not flicker at the edge.
        if (target && Vector3.Distance(target.transform.position, transform.position) > lostFocusOnTargetRange)
        {
            target = null;
        }

        if (target == null)
        {
            SetTargetToClosestPlayer();
        }

        if (target && !attackAnimation && TargetInRange())
        {
            AttackPlayer();
            // Keeps ZombieSpeed at 0 until the attack ends.
            stopMovement = true;
        }

        if(!attackAnimation)
        {
            AttackObjectInFront();
        }

        UpdateDestination();

        // ustawienie zmiennej w animatorze ZombieSpeed na wartość 0 gdy Zombiak stoi bądź 1 gdy Zombiak chodzi
        float remainingDistance = navMeshAgent.enabled ? navMeshAgent.remainingDistance : Mathf.Infinity;
        // Counts as standing when the path is complete and within stoppingDistance, with 0.01 of
        // tolerance. A disabled agent reports infinity, so it counts as moving unless stopMovement
        // is set.
        bool notPath = remainingDistance != Mathf.Infinity
            && navMeshAgent.pathStatus == NavMeshPathStatus.PathComplete
            && remainingDistance - 0.01f < navMeshAgent.stoppingDistance;

        if (stopMovement) notPath = true;

        if (notPath)
            animator.SetFloat("ZombieSpeed", 0);
        else
            animator.SetFloat("ZombieSpeed", 1);

        if (attackAnimation)
        {
            rb.constraints = RigidbodyConstraints.None;
        }

        // Agent and obstacle are never enabled together. While the agent is off, the zombie still
        // blocks others as an obstacle.
        navMeshObstacle.enabled = !navMeshAgent.enabled;
        zombieAttackEnded = false;
    }

    bool TargetInRange()
    {
        // Requires a non-null target.
        return Vector3.Distance(target.transform.position, transform.position) <= attackMeleeRange;
    }

    void SetTargetToClosestPlayer()
    {
        // Only players strictly closer than focusOnTargetRange qualify. With none in range, target
        // becomes null.
        float smallestDiff = focusOnTargetRange;
        GameObject closestPlayerTarget = null;

        foreach(var p in GameSystem.instance.players)
        {
            float diff = Vector3.Distance(p.transform.position, transform.position);
            if(diff < smallestDiff)
            {
                smallestDiff = diff;
                closestPlayerTarget = p;
            }
        }

        target = closestPlayerTarget;
    }

    /// <summary>
    /// The look point uses the zombie's own height, so the rotation is yaw only.
    /// </summary>
    void AttackPlayer()
    {
        // Funkcja rozpoczynająca obrócenia się do gracza
        rotateToTarget = Quaternion.LookRotation(
            new Vector3(
            target.transform.position.x,
            transform.position.y,
            target.transform.position.z
            ) - transform.position);

        attackAnimation = true;
        navMeshAgent.enabled = false;
        animator.SetBool("Attack", true);
    }

    void AttackObjectInFront()
    {
        // wystrzelenia promienia w kierunku w którym patrzy zombie, jeżeli napotka objekt to nastąpi atak na dany objekt
        var forward = transform.TransformDirection(Vector3.forward);
        // Flattened so the ray stays horizontal even when the zombie is tilted.
        forward.y = 0;

        if (Physics.Raycast(transform.position, forward,
                out RaycastHit hit, attackMeleeRange,
                GameLayers.LayerMask(GameLayers.DestroyableObjects)))
        {
            GameObject foundObject = Algorithm.GetFirstParentWithTag(hit.collider.gameObject, DestroyableObject.objectTag);
            if(foundObject)
            {
                destroyableObjectTarget = foundObject.GetComponent<DestroyableObject>();

                // Objects that enemies cannot destroy are dropped as targets and trigger no
                // attack.
                if(destroyableObjectTarget.canEnemiesDestroy)
                {
                    attackAnimation = true;
                    if(zombieAttackEnded)
                    {
                        zombieAttackEnded = false;
                    }
                }
                else
                {
                    destroyableObjectTarget = null;
                }
            }
        }
    }

    /// <summary>
    /// An object target takes priority. A player is damaged only within attackMeleeApplyDamageRange
    /// (1.6), which is wider than the 1-unit attack trigger, so a player can still escape by
    /// stepping back.
    /// </summary>
    void ZombieApplyAttack()
    {
        if(destroyableObjectTarget)
        {
            destroyableObjectTarget.TakeDamage(zombie.damage, false);
        }
        else if(target && Vector3.Distance(target.transform.position, transform.position) <= attackMeleeApplyDamageRange)
        {
            target.GetComponent<PlayerStats>().TakeDamage(zombie.damage);
        }
    }

    void UpdateDestination()
    {
        // Gdy zombie atakuje lub agent nawigacji nie znajduje się na siatce NavMesh wtedy zombie sam zmienia cel, także jak gracz nie znajdę celu to szuka
        // miejsca na NavMesh gdzie może poruszać się Zombie
        if (attackAnimation)
        {
           navMeshAgent.enabled = false;
            animator.SetBool("Attack", true);
        }
        else
        {
            navMeshAgent.enabled = true;
            animator.SetBool("Attack", false);

            Vector3 position = prevDestinationPos;

            if (!target)
            {
                if(goToMiddle)
                {
                    position = Vector3.zero;
                }
            }
            else
            {
                position = target.transform.position;
            }

            // The destination is reassigned only when it changes or right after an attack, so the
            // path is not recomputed every frame. With no target and goToMiddle false, the
            // previous destination is kept.
            if ((zombieAttackEnded || position != prevDestinationPos))
            {
                if (navMeshAgent.enabled)
                {
                    navMeshAgent.destination = position;
                    prevDestinationPos = position;
                }
            }
        }
    }

    /// <summary>
    /// A kinematic body stops physics on the corpse, and disabling the component stops Update
    /// entirely.
    /// </summary>
    void OnZombieDeath()
    {
        var rb = GetComponent<Rigidbody>();
        if (rb)
            rb.isKinematic = true;
        navMeshAgent.enabled = false;

        enabled = false;
    }

    /// <summary>
    /// Applies only to an idle zombie. If the agent is disabled, this call only re-enables it and
    /// returns. The destination is set on a later call.
    /// </summary>
    public void MoveToPositionIfNotMoving(Vector3 positionToMove)
    {
        // Pomocnicza funkcja do ustawienia celi dla agenta nawigacji żeby przemieścił się do funkcji, używane do pomiaru wydiadku gdy Zombiak jest za blisko objektu
        if(target == null && !attackAnimation && !goToMiddle)
        {
            if(!navMeshAgent.enabled)
            {
                navMeshObstacle.enabled = false;
                navMeshAgent.enabled = true;
                return;
            }

            navMeshAgent.SetDestination(positionToMove);
        }
    }
}
