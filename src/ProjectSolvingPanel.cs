using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProjectSolvingPanel : MonoBehaviour
{
    public Project project;
    public List<ProjectMember> ProjectMembers = new List<ProjectMember>();
    public List<Employee> ProjectEmployees = new List<Employee>();
    public float ability1;
    public float ability2;
    public float ability3;
    public float ability4;
    public float profit;
    public Text titleText;
    public Text descriptionText;
    public Text ability1Text;
    public Text ability2Text;
    public Text ability3Text;
    public Text ability4Text;
    public Text ability1TextNeed;
    public Text ability2TextNeed;
    public Text ability3TextNeed;
    public Text ability4TextNeed;
    public Text profitText;
    public Text priceText;
    public float basicRate;       //基础成功率
    public float successRate;     //实际成功率
    public Text successRateText;
    public int membersLimit;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Each total turns green when it meets the project's need and red when it falls short.
    /// </summary>
    public void ShowUpdate()
    {
        ability1Text.text = ((int)ability1).ToString();
        float margin1 = ability1 - project.ability1;
        if (margin1 >= 0)
        {
            ability1Text.color = new Color(0, 1, 0, 1);
        }
        else
        {
            ability1Text.color = new Color(1, 0, 0, 1);
        }
        ability2Text.text = ((int)ability2).ToString();
        float margin2 = ability2 - project.ability2;
        if (margin2 >= 0)
        {
            ability2Text.color = new Color(0, 1, 0, 1);
        }
        else
        {
            ability2Text.color = new Color(1, 0, 0, 1);
        }
        ability3Text.text = ((int)ability3).ToString();
        float margin3 = ability3 - project.ability3;
        if (margin3 >= 0)
        {
            ability3Text.color = new Color(0, 1, 0, 1);
        }
        else
        {
            ability3Text.color = new Color(1, 0, 0, 1);
        }
        ability4Text.text = ((int)ability4).ToString();
        float margin4 = ability4 - project.ability4;
        if (margin4 >= 0)
        {
            ability4Text.color = new Color(0, 1, 0, 1);
        }
        else
        {
            ability4Text.color = new Color(1, 0, 0, 1);
        }
        // Each point of surplus or shortfall moves the rate by 5 % of the base, e.g. base 0.6 with
        // a net +4 gives 0.6 * 1.2 = 0.72. It is not clamped.
        successRate = basicRate * (1 + (margin1 + margin2 + margin3 + margin4) * 0.05f);
        successRateText.text = ((int)(successRate * 100)).ToString();
    }
    /// <summary>
    /// With no members the panel just closes and the members stay as they were. Otherwise the
    /// team is handed on, in the project until its reward, and the panel is emptied.
    /// </summary>
    public void StartProject()
    {
        gameObject.SetActive(false);
        if (ProjectEmployees.Count > 0)
        {
            ProjectManager.Instance.StartProject(profit, 30, successRate, ProjectEmployees);
            ProjectEmployees = new List<Employee>();
            Return();
        }
    }
    public void Delete()
    {
        ProjectManager.Instance.ProjectInf.Remove(project);
        Destroy(project.gameObject);
        Return();
    }
    /// <summary>
    /// Resets the panel, ends a pending slot selection and sets any selected employees back to Work
    /// so they are no longer locked as InProject.
    /// </summary>
    public void Return()
    {
        ProjectManager.Instance.isSelecting = false;
        project = null;
        profit = 0;
        basicRate = 0;
        successRate = 0;
        foreach (var projectEmployee in ProjectEmployees)
        {
            projectEmployee.ChangeStatus(EmployeeStatus.Work);
        }
        ProjectEmployees.Clear();
        foreach (var projectmember in ProjectMembers)
        {
            projectmember.employee = null;
            projectmember.imageInf.image.SetActive(false);
        }
        gameObject.SetActive(false);
    }
}
