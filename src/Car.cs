/*
 * Moves a NavMeshAgent over a graph of WP nodes. Start gathers every WP in the scene and picks a
 * random one if current_wp is unset. It destroys the object when the agent's areaMask is 0, and
 * tunes Civil bots. Every 0.2 s Update calls next_wp. For Civil bots, next_wp jumps to a random
 * next node when the current one is near, and sets the speed from inBrakeZone, which breakzone
 * triggers switch. OnTriggerEnter lowers health on hits.
 */
using UnityEngine;

public class Car : MonoBehaviour
{

    public Transform current_wp;


    public bool inBrakeZone;
    private Transform tr;
    public BotType botType;


    // Navigation
    public NavMeshAgent agent;

    public float meleeRange = 3f;
    public float speedMove = 0.1f;
    public float rotationSpeed = 10f;
    public int i;
    public float speedRotation;
    public WP[] wp;
    public GameObject car;


    public Vector3 target;
    public Vector3 target2;

    public int health;

    private float distance;
    private float lifeDistance = 40;

    private Vector3 direction;

    private GameObject NPC;
    public bool cop;

    public AudioSource migalka_sound;
    public GameObject migalka_red;
    public GameObject migalka_blue;
    int migalka_t = 0;
    bool oneshot = false;



    public GameObject prefab;
    public bool spawncop = false;
    public float tt = 0f;


    /// <summary>
    /// Civil bots take the first entry (4) as their RemainingDistanceLimit in Start; other types
    /// keep the serialized value.
    /// </summary>
    float[] remainingDistanceLimits = new float[] { 4f, 8f, 6f };

    [SerializeField]
    private float RemainingDistanceLimit;
    private float ChaseTimer = 0F;
    public enum BotType
    {
        Civil,
        Criminal,
        Police
    };


    void Start()
    {
        wp = FindObjectsOfType<WP>();
        

        if (current_wp == null)
        {
            // Needs at least one WP in the scene, since an empty array makes wp[0] fail.
            current_wp = wp[Random.Range(0, wp.Length)].transform;
        }

        agent = GetComponent<NavMeshAgent>(); // find the navigation agent
        agent.enabled = false;
        agent.enabled = true;
        agent.updateRotation = true;

        tr = transform; // speed optimization.
        // A mask of 0 allows no NavMesh area at all, so the bot cannot move and is removed.
        if (agent.areaMask == 0)
            Destroy(gameObject);

        if (botType == BotType.Civil)
        {
            RemainingDistanceLimit = remainingDistanceLimits[0];
            agent.acceleration = 40;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "collider")
        {
            health -= 3;
        }

        if (other.tag == "car")
        {
            health -= 60;
            // Needs a Rigidbody on the other car. Subtracting its velocity knocks this agent back
            // opposite to the other car's motion.
            agent.velocity -= other.transform.GetComponent<Rigidbody>().velocity;
        }
    }



    /// <summary>
    /// Picks the nearest object tagged "WP" within 9990 units and heads there; if none is that
    /// close, it keeps the current waypoint but still sets it as the destination.
    /// </summary>
    void CloserWP()
    {

        GameObject[] points = GameObject.FindGameObjectsWithTag("WP");
        float best = 9990f;
        for (int p = 0; p < points.Length; p++)
        {
            if (Vector3.Distance(points[p].transform.position, gameObject.transform.position) < best)
            {
                best = Vector3.Distance(points[p].transform.position, gameObject.transform.position);
                current_wp = points[p].transform;

            }
        }
        agent.SetDestination(current_wp.position);
    }

    // Returns true if we are in range
    private bool IsInMeleeRangeOf(Transform target)
    {
        float distance = Vector3.Distance(transform.position, target.position); // calculate actual distance
        return distance < meleeRange; // return true if lower than melee range
    }

    // Moves towards the target
    private void MoveTowards(Transform target)
    {
        agent.SetDestination(target.position);
    }


    // Rotates towards the target over time
    private void RotateTowards(Transform target)
    {
        Vector3 direction = (target.position - transform.position).normalized;
        Quaternion lookRotation = Quaternion.LookRotation(direction);
        // Slerps a fraction of the remaining angle each frame, e.g. rotationSpeed 10 at 0.02 s
        // moves 20% of the way.
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * rotationSpeed);
    }

    void FixedUpdate()
    {
        // Counts physics steps, independent of frame rate.
        migalka_t++;
    }

    void next_wp()
    {
        // Bots of other types do nothing here, so they keep whatever destination they already
        // have.
        if (botType == BotType.Civil)
        {
            if (agent.remainingDistance < RemainingDistanceLimit)      // I didn't want the agent to go into the middle of every wp and then the next.
            {
                if (current_wp.GetComponent<WP>().next_wps.Count > 0)
                {
                    // Uniform choice among the outgoing links; a node with no links leaves the
                    // agent parked at its last destination.
                    int target_id = Random.Range(0, current_wp.GetComponent<WP>().next_wps.Count);

                    Transform target = current_wp.GetComponent<WP>().next_wps[target_id].transform;
                    current_wp = target;

                    agent.SetDestination(current_wp.position);
                }
            }
            // breakzone sets inBrakeZone, halving speed from 8 to 4 inside the zone.
            if (inBrakeZone) agent.speed = 4;
            else agent.speed = 8;
        }
    }






    void Update()
    {
        ChaseTimer += Time.deltaTime;
        distance = direction.magnitude;
        // Throttles waypoint decisions to about five per second instead of every frame.
        if (ChaseTimer > 0.2f)
        {
            next_wp();
            ChaseTimer = 0.0F;

        }
    }
}
