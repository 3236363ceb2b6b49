/*
 * Models one employee card with four abilities, a salary and a san value kept between 0 and 100,
 * and a status of Rest, Work or InProject that sets its icon and label. Once hired, StartWork runs
 * a one-second loop that pays salary and calls Calculate, which earns wealth or restores san
 * through GameManager. ProjectManager drives the InProject state: BeSelect hands the employee to
 * the open selection, and the project reward sets it back to Work. Hovering fills and places the
 * shared property panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public enum EmployeeStatus
{
    Rest,
    Work,
    InProject
}
public class Employee : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public float salary;
    public int san;
    public Sprite sprite;
    public int ability1;
    public int ability2;
    public int ability3;
    public int ability4;
    public int abilitySum;
    public float n;
    public float workTime;
    [SerializeField]
    private EmployeeStatus status;
    public Image Status;
    public Text WorkRestProject;
    public Text salaryText;
    public ImageInf imageInf;
    public ImageConfig imageConfig;
    public Image sanRate;
    // Start is called before the first frame update
    void Start()
    {

    }
    // Update is called once per frame
    void FixedUpdate()
    {
    }
    public void HireEmployee()
    {
        EmployeeManager.Instance.HireEmployee(this);
    }
    /// <summary>
    /// Each call loads the status sprite from Resources by path.
    /// </summary>
    public void ChangeStatus(EmployeeStatus employeeStatus)
    {
        status = employeeStatus;
        switch (employeeStatus)
        {
            case EmployeeStatus.Rest:
                Status.sprite = Resources.Load<Sprite>("Art/Rest");
                WorkRestProject.text = "休息中";
                break;
            case EmployeeStatus.Work:
                Status.sprite = Resources.Load<Sprite>("Art/Work");
                WorkRestProject.text = "工作中";
                break;
            case EmployeeStatus.InProject:
                Status.sprite = Resources.Load<Sprite>("Art/InProject");
                WorkRestProject.text = "项目中";
                break;
        }
    }
    /// <summary>
    /// An employee in a project ignores the toggle, so it can't be pulled out to Rest or Work here.
    /// </summary>
    public void WorkRest()
    {
        switch (status)
        {
            case EmployeeStatus.Rest:
                ChangeStatus(EmployeeStatus.Work);
                break;
            case EmployeeStatus.Work:
                ChangeStatus(EmployeeStatus.Rest);
                break;
            case EmployeeStatus.InProject:
                break;
        }
    }
    public void FireEmployee()
    {
        if (status != EmployeeStatus.InProject)
        {
            EmployeeManager.Instance.FireEmployee(this);
            GameManager.Instance.property.SetActive(false);
        }
    }
    public void ShowInf()
    {
        salaryText.text = ((int)salary).ToString() + "$";
    }
    /// <summary>
    /// The result is clamped, so san 98 with delta 4 ends at 100, and the bar fills to san/100.
    /// </summary>
    public void ChangeSan(int delta)
    {
        san += delta;
        if (san > 100)
        {
            san = 100;
        }
        if (san < 0)
        {
            san = 0;
        }
        sanRate.fillAmount = (float)san / 100;
    }
    /// <summary>
    /// Acts only during a slot selection, and setting InProject afterwards stops the same employee
    /// from being picked twice.
    /// </summary>
    public void BeSelect()
    {
        if (ProjectManager.Instance.isSelecting && status != EmployeeStatus.InProject)
        {
            ProjectManager.Instance.EmployeeSelect(this);
            ChangeStatus(EmployeeStatus.InProject);
        }
    }
    /// <summary>
    /// The employee loses half its san truncated, the player gains the exact half: san 45 gives -22
    /// (san 23) and +22.5.
    /// </summary>
    public void HarvestSoul()
    {
        float half = (float)san / 2;
        ChangeSan((int)(-half));
        GameManager.Instance.ChangeSan(half);
    }
    public void Sacrifice()            //献祭
    {
        if (status != EmployeeStatus.InProject)
        {
            // Above 2000 wealth the player gains san*abilitySum*0.05, e.g. 80*20*0.05 = 80, before
            // the employee is fired.
            if (GameManager.Instance.wealth > 2000)     //血祭
            {
                GameManager.Instance.ChangeSan(san * abilitySum * 0.05f);
            }
            FireEmployee();
        }
    }
    /// <summary>
    /// InProject has no case, so an employee in a project neither earns nor changes san here.
    /// </summary>
    public void Calculate()
    {
        switch (status)
        {
            case EmployeeStatus.Rest:
                ChangeSan(4);
                break;
            case EmployeeStatus.Work:
                if (san > 0)
                {
                    GameManager.Instance.ChangeWealth(abilitySum * n);
                }
                ChangeSan(-4);
                break;
        }
    }
    public void StartWork()
    {
        StartCoroutine(CountDown());
    }
    /// <summary>
    /// The loop never exits, since workTime is reset to 9 before it can test below 0. Per 10-second
    /// cycle it goes 8..0: Calculate runs at 8, 6, 4, 2 and 0 (five times, -20 san when working)
    /// and salary is paid once at 8.
    /// </summary>
    public System.Collections.IEnumerator CountDown()
    {
        workTime = 9;
        while (workTime >= 0)
        {
            workTime -= 1;
            if (workTime < 0)
            {
                workTime = 9;
            }
            if (workTime % 2 == 0)
            {
                Calculate();
            }
            if (workTime == 8)
            {
                GameManager.Instance.ChangeWealth(-salary);
            }
            yield return new WaitForSeconds(1);
        }
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        GameManager.Instance.property.SetActive(true);
        PropertyPanel property = GameManager.Instance.property.GetComponent<PropertyPanel>();
        property.ability1.text = ability1.ToString();
        property.ability2.text = ability2.ToString();
        property.ability3.text = ability3.ToString();
        property.ability4.text = ability4.ToString();
        // Places the panel 260 units right of employees with local x under 1000, otherwise to the
        // left.
        if (transform.localPosition.x < 1000)
        {
            property.SetPosition(transform.position.x + 260, transform.position.y + 30);
        }
        else
        {
            property.SetPosition(transform.position.x - 260, transform.position.y + 30);
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        GameManager.Instance.property.SetActive(false);
    }
}
