/*
 * Holds the player's wealth and san as a singleton set in Awake. Both change only by adding a
 * delta, with no limits, and show as truncated integers. Start draws the initial values and hides
 * the property panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    private static GameManager instance;
    public float wealth;
    public float san;
    public float targetSan;
    public Text wealthText;
    public Text sanText;
    public GameObject property;
    public static GameManager Instance
    {
        get { return instance; }
    }
    public void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        ChangeWealth(0);
        ChangeSan(0);
        property.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ChangeWealth(float delta)
    {
        wealth += delta;
        wealthText.text = ((int)wealth).ToString();
    }
    public void ChangeSan(float delta)
    {
        san += delta;
        sanText.text = ((int)san).ToString();
    }

}
