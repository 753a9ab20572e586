using UnityEngine;

public class imurroryou : MonoBehaviour
{
    public GameManager gm;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<UnityEngine.UI.Text>().text = gm.CurrencyText.text;
    }
}
