/*
 * One offered project card, whose requirements, profit, rates and lifetime
 * ProjectManager.RandomlizeProject fills in. Once per second the countdown ticks; at zero the
 * project leaves ProjectManager's list, destroys itself and resets the solving panel if that panel
 * shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Project : MonoBehaviour
{
    public string title;
    public string description;
    public int ability1;
    public int ability2;
    public int ability3;
    public int ability4;
    public float profit;
    public int countDown;//倒计时
    public Text titleText;
    public Text descriptionText;
    public Text countDownText;
    public Text ability1Text;
    public Text ability2Text;
    public Text ability3Text;
    public Text ability4Text;
    public Text profitText;
    public float basicRate;       //基础成功率
    public float successRate;     //实际成功率
    public Text successRateText;
    public int membersLimit;
    public void SendToSolve()
    {
        ProjectManager.Instance.PlanToSolve(this);
    }
    public void StartCountDown()
    {
        StartCoroutine(CountDown());
    }

    public System.Collections.IEnumerator CountDown()
    {
        while (countDown > 0)
        {
            yield return new WaitForSeconds(1);
            countDown -= 1;
            countDownText.text = countDown.ToString() + "s";
        }
        ProjectManager.Instance.ProjectInf.Remove(this);
        Destroy(gameObject);
        // Resetting the panel also sets any chosen employees back to Work.
        if (ProjectManager.Instance.projectSolvingPanal.project == this)
        {
            ProjectManager.Instance.projectSolvingPanal.Return();
        }
    }
}
