/*
 * Models a chick whose food drains by one per second from 500, shown on the shared bar that
 * PlayerController.Instance provides. If food reaches 0 the chick is destroyed. After 900 s it
 * instead spawns three adult prefabs marked as allies at its position, adds 3 to GameManager's
 * ally counter and sets isOffsprings. Both outcomes remove a nest placeholder, re-place nests on
 * every tree tagged "TR" through RespawnNests, and hide the bar.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChicksController : MonoBehaviour
{
    public float food;
    private float foodMax = 500f;
    public GameObject adult;
    public float timeToHatch;

    public GameObject foodBar;
    public Image chickFoodBar;
    public GameObject nestPlace;

    void Start()
    {
        foodBar = PlayerController.Instance.chichFoodBar;
        food = foodMax;//500f
        foodBar.SetActive(true);
        chickFoodBar = foodBar.transform.Find("BarIndicator").gameObject.GetComponent<Image>();
        chickFoodBar.fillAmount = food / foodMax;
    }

    void RespawnNests()
    {
        // GameObject.Find returns at most one active object with this name, so only one
        // placeholder is removed per call.
        var nestPlaceClone = GameObject.Find("nestPlace(Clone)");
        Destroy(nestPlaceClone);

        // instantiate nests
        GameObject[] trees = GameObject.FindGameObjectsWithTag("TR");
        foreach(var tree in trees)
        {
            GameObject nest = Instantiate(nestPlace);
            nest.transform.parent = tree.transform;
            nest.transform.localPosition = Vector3.zero;
            // Nests placed under a height of 53 are lifted to 53, keeping x and z.
            if (nest.transform.position.y < 53f)
                nest.transform.position = new Vector3(nest.transform.position.x, 53f, nest.transform.position.z);
        }
        looker.Instance.updateNests();
    }
    void Update()
    {
        food -= Time.deltaTime;
        if (food <= 0)
        {
            // Destroy takes effect at the end of the frame, so the nest respawn and bar hiding
            // below still run.
            Destroy(this.gameObject);
            RespawnNests();
            foodBar.SetActive(false);
        }
        // food is public, so other code can top it up; this caps it at foodMax.
        if (food > foodMax) food = foodMax;

        timeToHatch += Time.deltaTime;
        chickFoodBar.fillAmount = food / foodMax;
        if (timeToHatch >= 900)///15min
        {
            GameObject chick1 = Instantiate(adult);
            GameObject chick2 = Instantiate(adult);
            GameObject chick3 = Instantiate(adult);

            chick1.GetComponent<allyScript>().isAlly = true;
            chick1.transform.position = this.transform.position;

            chick2.GetComponent<allyScript>().isAlly = true;
            chick2.transform.position = this.transform.position;

            chick3.GetComponent<allyScript>().isAlly = true;
            GameManager.Instance.allyCounter += 3;
            chick3.transform.position = this.transform.position;
            GameManager.Instance.isOffsprings = true;

            RespawnNests();
            Destroy(this.gameObject);
            foodBar.SetActive(false);
        }
    }

}
