/*
 * A dropped projectile. On enable it records its local position, detaches from its parent and is
 * launched downward at 100 units per second. On collision it advances mission progress when
 * mission 1 is active, and if the target is tagged "Animal" it awards 100 xpCurrency and adjusts
 * GameManager.popcounter by the target's name. It then leaves a mark prefab parented to whatever
 * it hit, reattaches under "Player" at a fixed local offset, and disables itself so it can be
 * enabled again.
 */
using UnityEngine;

public class daPopoCrush : MonoBehaviour
{
    public GameObject shit;
    Vector3 initPosition;
    public GameObject rewardText;
    void Start()
    {
        initPosition = transform.localPosition;
    }
    private void OnEnable()
    {
        initPosition = transform.localPosition;
        GetComponent<Rigidbody>().velocity = Vector3.down * 100;
        transform.parent = null;
    }
    void Update()
    {
        
    }

    void OnCollisionEnter(Collision collision)
    {
        if (GameManager.Instance.GetComponent<MissionManager>().myMisId == 1)
            GameManager.Instance.GetComponent<MissionManager>().objectCurrent++;

        if (collision.gameObject.tag == "Animal") {
            GameManager.Instance.playerInfo.xpCurrency += 100;
            if(collision.gameObject.name == "botHuman" || collision.gameObject.name == "botMan" || collision.gameObject.name == "botHuman(Clone)" || collision.gameObject.name == "botMan(Clone)") {
                // The counter rises only for humans that do not already carry a pigeonpoop child,
                // so repeat hits on the same person are not counted again.
                if(collision.gameObject.transform.Find("pigeonpoop") == null && collision.gameObject.transform.Find("pigeonpoop(Clone)") == null) {
                    GameManager.Instance.popcounter++;
                }
            }
            if(collision.gameObject.name == "Dog" || collision.gameObject.name == "Dog(Clone)") {
                // Hitting a dog sets the counter to -100 rather than subtracting from it.
                GameManager.Instance.popcounter = -100;
            }
            rewardText.SetActive(true);
        }

        // The mark is placed at the first contact point and parented to the hit object, so it
        // moves with that object.
        GameObject poopMark = Instantiate(shit, collision.contacts[0].point, Quaternion.identity);
        poopMark.transform.parent = collision.gameObject.transform;
        Debug.Log("da Popo");
        Debug.Log(collision.gameObject);
        transform.parent = GameObject.Find("Player").transform;
        transform.localPosition = initPosition;
        transform.localPosition = new Vector3(0.038f, 0f, -0.065f);
        transform.localScale = new Vector3(1, 1, 1);
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        gameObject.SetActive(false);
    }
}
