/*
 * Keeps hired employees and a shop of three random candidates, reachable as a singleton set in
 * Awake. Start runs a timer that rerolls the shop, and RefreshShop rerolls early for 100 wealth.
 * Hire moves a candidate into the hired list under EmployeeContent, sets it to Work with full san
 * and starts its work loop; FireEmployee removes and destroys it. EmployeeShop and EmployeeInShop
 * are parallel lists indexed 0 to 2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EmployeeManager : MonoBehaviour
{
    public List<Employee> EmployeeInf = new List<Employee>();
    private static EmployeeManager instance;
    /// <summary>
    /// A hired slot becomes null so its index stays aligned with the display slot and the next
    /// reroll skips destroying it.
    /// </summary>
    public List<Employee> EmployeeShop = new List<Employee>();
    /// <summary>
    /// Needs at least three entries, since RandomlizeShop writes indices 0 to 2.
    /// </summary>
    public List<EmployeeInShop> EmployeeInShop = new List<EmployeeInShop>();
    public GameObject EmployeePanel;
    public GameObject HirePanel;
    public Transform EmployeeContent;
    public int timeToRefresh;
    public Text timeText;
    public static EmployeeManager Instance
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
        StartCoroutine(CountDown());
        RandomlizeShop();
    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Counts down from 30, one per second; the tick after reaching 0 rerolls and restarts at 30,
    /// so the shop changes every 31 seconds.
    /// </summary>
    public System.Collections.IEnumerator CountDown()
    {
        timeToRefresh = 30;
        while (timeToRefresh >= 0)
        {
            yield return new WaitForSeconds(1);
            if (timeToRefresh > 0)
            {
                timeToRefresh -= 1;
            }
            else if (timeToRefresh == 0)
            {
                timeToRefresh = 30;
                RandomlizeShop();
            }
            timeText.text = timeToRefresh.ToString() + "s";
        }
    }
    public void RandomlizeShop()
    {
        foreach (Employee employee in EmployeeShop)
        {
            if (employee != null)
            {
                Destroy(employee.gameObject);
            }
        }
        EmployeeShop.Clear();
        for (int i = 0; i < 3; i++)
        {
            Employee employee = Instantiate(Resources.Load<GameObject>("Prefab/EmployeeInf")).GetComponent<Employee>();
            // The upper bound is exclusive, so each ability is 1 to 9 and abilitySum 4 to 36.
            employee.ability1 = Random.Range(1, 10);
            employee.ability2 = Random.Range(1, 10);
            employee.ability3 = Random.Range(1, 10);
            employee.ability4 = Random.Range(1, 10);
            employee.abilitySum = employee.ability1 + employee.ability2 + employee.ability3 + employee.ability4;
            // The factor is 0.70 to 1.29, so abilitySum 20 gives a salary from 140 to 258.
            employee.salary = employee.abilitySum * 10 * (1 + (Random.Range(0, 60) - 30) / 100f);
            employee.salaryText.text = ((int)employee.salary).ToString() + "$";
            employee.imageConfig = employee.imageInf.Randomlize();
            EmployeeShop.Add(employee);
            EmployeeInShop[i].ability1.text = employee.ability1.ToString();
            EmployeeInShop[i].ability2.text = employee.ability2.ToString();
            EmployeeInShop[i].ability3.text = employee.ability3.ToString();
            EmployeeInShop[i].ability4.text = employee.ability4.ToString();
            EmployeeInShop[i].salary.text = ((int)employee.salary).ToString() + "$";
            EmployeeInShop[i].imageInf.Clone(employee.imageConfig);
        }
    }
    public void RefreshShop()
    {
        // Needs wealth strictly above 100; the timer restarts because the shop was just rerolled.
        if (GameManager.Instance.wealth > 100)
        {
            GameManager.Instance.ChangeWealth(-100);
            RandomlizeShop();
            timeToRefresh = 30;
            timeText.text = timeToRefresh.ToString() + "s";
        }
    }
    public void Hire(int index)
    {
        // A second press on an already hired slot finds null and does nothing.
        if (EmployeeShop[index] != null)
        {
            HireEmployee(EmployeeShop[index]);
            EmployeeShop[index] = null;
            EmployeeInShop[index].Clear();
        }
    }
    public void HireEmployee(Employee employee)
    {
        EmployeeInf.Add(employee);
        employee.gameObject.transform.SetParent(EmployeeContent);
        employee.ChangeStatus(EmployeeStatus.Work);
        // San is set after ChangeStatus and before StartWork, so the work loop starts from full
        // san.
        employee.san = 100;
        employee.StartWork();
    }
    public void FireEmployee(Employee employee)
    {
        EmployeeInf.Remove(employee);
        Destroy(employee.gameObject);
    }
    public void EmployeeToHire()
    {
        HirePanel.SetActive(true);
    }
    public void HireToEmployee()
    {
        HirePanel.SetActive(false);
    }
}
