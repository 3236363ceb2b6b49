/*
 * One team slot on the solving panel: it holds the chosen employee, shows its portrait and a san
 * bar, and starts a selection when empty or cancels one when filled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProjectMember : MonoBehaviour
{
    /// <summary>
    /// Position in the panel's ProjectMembers, passed as selectIndex when selecting.
    /// </summary>
    public int index;
    public Employee employee;
    public Image mask;
    public ImageInf imageInf;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (employee != null)
        {
            // Refreshed every frame so the bar follows san changes, such as the reward's loss.
            mask.fillAmount = (float)employee.san / 100;
        }
        else
        {
            mask.fillAmount = 0;
        }
    }
    public void StartSelect()
    {
        if (employee == null)
        {
            ProjectManager.Instance.isSelecting = true;
            ProjectManager.Instance.selectIndex = index;
            // Hides the panel so an employee can be clicked; EmployeeSelect reopens it.
            ProjectManager.Instance.projectSolvingPanal.gameObject.SetActive(false);
        }
    }
    public void Cancel()
    {
        if (employee == null)
        {
            return;
        }
        ProjectManager.Instance.projectSolvingPanal.ProjectEmployees.Remove(employee);
        employee.ChangeStatus(EmployeeStatus.Work);
        imageInf.image.SetActive(false);
        mask.fillAmount = 0;
        // Removes the san-scaled abilities that EmployeeSelect added.
        ProjectManager.Instance.projectSolvingPanal.ability1 -= employee.ability1 * (float)employee.san / 100;
        ProjectManager.Instance.projectSolvingPanal.ability2 -= employee.ability2 * (float)employee.san / 100;
        ProjectManager.Instance.projectSolvingPanal.ability3 -= employee.ability3 * (float)employee.san / 100;
        ProjectManager.Instance.projectSolvingPanal.ability4 -= employee.ability4 * (float)employee.san / 100;
        ProjectManager.Instance.projectSolvingPanal.ShowUpdate();
        // Cleared last because the lines above still read the employee.
        employee = null;
    }
    public void ShowMember()
    {
        imageInf.image.SetActive(true);
        imageInf.Clone(employee.imageConfig);
    }
}
