using UnityEngine.AI;
using UnityEngine;
using System.Collections;

public class Zombie : MonoBehaviour
{
    NavMeshAgent navMeshAgent;
    [HideInInspector]
    public UnitStats stats;     // Statystyki zdrowia i poruszania zombii
    Animator animator;          // Referencja do animatora, używana do zmiany animacji

    bool alive = true;          // Czy zombie żyje

    public float damage = 2;    // Jaki damage zombie zadaje graczowi

    public bool IsAlive() { return alive; }
    public event System.Action OnZombieDeath;

    void Start()
    {
        stats = GetComponent<UnitStats>();
        navMeshAgent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        // Chodź ZombieDied odpalisz tylko raz, jakby to wstawić do Update powodowało by odpalanie się tej funkcji co każdy obrót <Update>
        if (stats.hp <= 0 && alive) 
        {
            OnZombieDeath?.Invoke();
            StartCoroutine(ZombieDied());
        }

        navMeshAgent.speed = stats.movementSpeed;
    }

    IEnumerator ZombieDied()
    {
        alive = false;

        // brak nastomiast albo odmrozenia wszystkiego ustawienia rigidbody na Kinematic powoduje pojawianie się bugów z poruszaniem body
        GetComponent<Collider>().enabled = false;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        navMeshAgent.enabled = false;

        animator.SetBool("Death", true);

        yield return new WaitForSeconds(2.5f);
        Destroy(gameObject);
    }
}
