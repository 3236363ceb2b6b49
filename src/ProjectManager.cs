/*
 * Generates up to ten offered projects and runs team selection and the reward for one project at a
 * time through the shared solving panel. Update starts a timer when fewer than ten projects exist
 * and none is pending, and each timer adds one project. PlanToSolve loads a project into the
 * panel, ProjectMember.StartSelect sets isSelecting and selectIndex, and Employee.BeSelect calls
 * EmployeeSelect. StartProject waits, rolls success, pays profit and raises an ability on success,
 * and always costs every member san.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProjectManager : MonoBehaviour
{
    public List<Project> ProjectInf = new List<Project>();
    private static ProjectManager instance;
    public int timeToAdd;
    /// <summary>
    /// Seconds between added projects.
    /// </summary>
    public int cd = 15;
    public Text timeToAddText;
    /// <summary>
    /// Stops Update from starting a new timer every frame while one runs.
    /// </summary>
    public bool isPreparing = false;
    public bool isSelecting = false;
    /// <summary>
    /// Slot in the panel's ProjectMembers that the next selected employee fills.
    /// </summary>
    public int selectIndex;
    public List<ProjectMember> projectMembers = new List<ProjectMember>();
    public ProjectSolvingPanel projectSolvingPanal;
    public Transform content;
    public static ProjectManager Instance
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

    }

    // Update is called once per frame
    void Update()
    {
        if (ProjectInf.Count < 10 && !isPreparing)
        {
            StartCoroutine(CountDown());
        }
    }
    public System.Collections.IEnumerator CountDown()
    {
        isPreparing = true;
        timeToAdd = cd;
        while (timeToAdd > 0)
        {
            yield return new WaitForSeconds(1);
            timeToAdd -= 1;
        }
        RandomlizeProject();
        isPreparing = false;
    }
    public void RandomlizeProject()
    {
        // membersLimit is 2 to 4 and each ability runs from membersLimit to 12*(membersLimit-1),
        // so 3 members gives 3 to 24. Profit is the ability sum times 70 times 0.70 to 1.29.
        Project project = Instantiate(Resources.Load<GameObject>("Prefab/ProjectInf")).GetComponent<Project>();
        // Upper bounds are exclusive: 1 to 5 titles here, 1 to 4 rates and 1 to 3 lifetimes below.
        int index = Random.Range(1, 6);
        switch (index)
        {
            case 1: project.title = "教徒集会"; project.description = ""; break;
            case 2: project.title = "传播教义"; project.description = ""; break;
            case 3: project.title = "研究古籍"; project.description = ""; break;
            case 4: project.title = "拉拢帮派"; project.description = ""; break;
            case 5: project.title = "贿赂"; project.description = ""; break;
        }
        int membersLimit = Random.Range(2, 5);
        project.membersLimit = membersLimit;
        project.ability1 = Random.Range(membersLimit, (12 * (membersLimit - 1)) + 1);
        project.ability2 = Random.Range(membersLimit, (12 * (membersLimit - 1)) + 1);
        project.ability3 = Random.Range(membersLimit, (12 * (membersLimit - 1)) + 1);
        project.ability4 = Random.Range(membersLimit, (12 * (membersLimit - 1)) + 1);
        project.profit = (project.ability1 + project.ability2 + project.ability3 + project.ability4) * 70 * (1 + (Random.Range(0, 60) - 30) / 100f);
        int basicRate = Random.Range(1, 5);
        switch (basicRate)
        {
            case 1: project.basicRate = 0.3f; break;
            case 2: project.basicRate = 0.45f; break;
            case 3: project.basicRate = 0.6f; break;
            case 4: project.basicRate = 0.75f; break;
        }
        int countDown = Random.Range(1, 4);
        switch (countDown)
        {
            case 1: project.countDown = 30; break;
            case 2: project.countDown = 15; break;
            case 3: project.countDown = 60; break;
        }
        ProjectInf.Add(project);
        project.titleText.text = project.title;
        project.ability1Text.text = project.ability1.ToString();
        project.ability2Text.text = project.ability2.ToString();
        project.ability3Text.text = project.ability3.ToString();
        project.ability4Text.text = project.ability4.ToString();
        project.profitText.text = ((int)project.profit).ToString();
        project.countDownText.text = project.countDown.ToString() + "s";
        project.StartCountDown();
        project.gameObject.transform.SetParent(content);
    }
    /// <summary>
    /// Opens the panel with empty slots, releasing any team picked before, and this project's needs;
    /// the price shown is a quarter of the profit.
    /// </summary>
    public void PlanToSolve(Project project)
    {
        projectSolvingPanal.Return();
        projectSolvingPanal.gameObject.SetActive(true);
        projectSolvingPanal.project = project;
        projectSolvingPanal.ability1 = 0;
        projectSolvingPanal.ability2 = 0;
        projectSolvingPanal.ability3 = 0;
        projectSolvingPanal.ability4 = 0;
        projectSolvingPanal.profit = project.profit;
        projectSolvingPanal.basicRate = project.basicRate;
        projectSolvingPanal.titleText.text = project.title;
        projectSolvingPanal.ability1Text.text = "0";
        projectSolvingPanal.ability2Text.text = "0";
        projectSolvingPanal.ability3Text.text = "0";
        projectSolvingPanal.ability4Text.text = "0";
        projectSolvingPanal.ability1TextNeed.text = project.ability1.ToString();
        projectSolvingPanal.ability2TextNeed.text = project.ability2.ToString();
        projectSolvingPanal.ability3TextNeed.text = project.ability3.ToString();
        projectSolvingPanal.ability4TextNeed.text = project.ability4.ToString();
        projectSolvingPanal.profitText.text = ((int)project.profit).ToString() + "$";
        projectSolvingPanal.priceText.text = ((int)(0.25f * project.profit)).ToString() + "$";
        // Shows the base rate untruncated, e.g. 45; ShowUpdate later replaces it with the computed
        // rate.
        projectSolvingPanal.successRateText.text = (project.basicRate * 100).ToString();
    }
    /// <summary>
    /// Each ability adds in proportion to san, so ability 8 at san 50 adds 4. The panel hidden by
    /// StartSelect reopens here.
    /// </summary>
    public void EmployeeSelect(Employee employee)
    {
        isSelecting = false;
        projectSolvingPanal.gameObject.SetActive(true);
        projectSolvingPanal.ProjectMembers[selectIndex].employee = employee;
        projectSolvingPanal.ProjectMembers[selectIndex].ShowMember();
        projectSolvingPanal.ProjectEmployees.Add(employee);
        projectSolvingPanal.ability1 += (employee.ability1 * (float)employee.san / 100);
        projectSolvingPanal.ability2 += (employee.ability2 * (float)employee.san / 100);
        projectSolvingPanal.ability3 += (employee.ability3 * (float)employee.san / 100);
        projectSolvingPanal.ability4 += (employee.ability4 * (float)employee.san / 100);
        projectSolvingPanal.ShowUpdate();
    }
    public void StartProject(float profit, float time, float successRate, List<Employee> members)
    {
        StartCoroutine(Reward(profit, time, successRate, members));
    }
    /// <summary>
    /// The members list is no longer the panel's own, so resetting the panel cannot empty it during
    /// the wait.
    /// </summary>
    public System.Collections.IEnumerator Reward(float profit, float time, float successRate, List<Employee> members)
    {
        yield return new WaitForSeconds(time);
        bool success = false;
        // The roll is 1 to 100, so rate 0.6 succeeds on 60 values; 1 or more always succeeds.
        if (Random.Range(1, 101) <= successRate * 100)
        {
            success = true;
        }
        // One ability is chosen for the whole team, and each member's value is capped at 20.
        int abilityIndex = Random.Range(1, 5);
        foreach (var member in members)
        {
            member.ChangeSan(-32);
            if (success == true)
            {
                switch (abilityIndex)
                {
                    case 1: member.ability1 += 1; if (member.ability1 > 20) { member.ability1 = 20; } break;
                    case 2: member.ability2 += 1; if (member.ability2 > 20) { member.ability2 = 20; } break;
                    case 3: member.ability3 += 1; if (member.ability3 > 20) { member.ability3 = 20; } break;
                    case 4: member.ability4 += 1; if (member.ability4 > 20) { member.ability4 = 20; } break;
                }
            }
            member.ChangeStatus(EmployeeStatus.Work);
        }
        if (success == true)
        {
            GameManager.Instance.ChangeWealth(profit);
        }
    }
}
