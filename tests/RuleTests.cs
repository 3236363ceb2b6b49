/*
 * Checks the game rules through a real Level scene: sanity limits, per-tick earnings, sacrifice,
 * shop rerolls, the project panel's picks, cancels and totals, deadlines and project rewards. Each
 * test builds its state with the base class helpers and calls the game's own methods. It then
 * checks both the model fields and the UI that shows them, such as sprite names, text, colours and
 * bar fill.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches the jobs rest on.
/// </summary>
public class RuleTests : LevelTest
{
    [Fact]
    public void SanStaysWithin0And100WithItsBar()
    {
        Employee employee = Hire(0);
        // Adding 50 and then taking away 500 goes past both ends of the range, so the bar's fill
        // is checked at 1 and at 0.
        employee.ChangeSan(50);
        Assert.Equal(100, employee.san);
        Assert.Equal(1, employee.sanRate.fillAmount);
        employee.ChangeSan(-500);
        Assert.Equal(0, employee.san);
        Assert.Equal(0, employee.sanRate.fillAmount);
    }

    [Theory]
    [InlineData(EmployeeStatus.Rest, 50, 54, false)]
    [InlineData(EmployeeStatus.Work, 50, 46, true)]
    [InlineData(EmployeeStatus.Work, 0, 0, false)]
    [InlineData(EmployeeStatus.InProject, 50, 50, false)]
    public void CalculateFollowsTheStatus(EmployeeStatus status, int san, int sanAfter, bool earns)
    {
        Employee employee = Hire(0);
        employee.ChangeStatus(status);
        employee.san = san;
        float wealth = Game.wealth;
        employee.Calculate();
        Assert.Equal(sanAfter, employee.san);
        Assert.Equal(earns ? wealth + employee.abilitySum * employee.n : wealth, Game.wealth, 2);
    }

    [Theory]
    [InlineData(2001, true)]
    [InlineData(2000, false)]
    public void SacrificeGrantsSanityOnlyAbove2000Wealth(float wealth, bool grants)
    {
        Employee employee = Hire(0);
        Game.wealth = wealth;
        // The expected value is computed before Sacrifice, which removes the employee. Wealth 2000
        // grants nothing, so the limit is strict.
        float expected = grants ? employee.san * employee.abilitySum * 0.05f : 0;
        employee.Sacrifice();
        Assert.Equal(expected, Game.san, 2);
        Assert.Empty(Staff.EmployeeInf);
    }

    [Fact]
    public void RerollIsRefusedAtWealth100OrLess()
    {
        // Brings wealth down to the 100 boundary. The shop is copied first, so the list comparison
        // can show that no reroll happened and no wealth was spent.
        Game.ChangeWealth(-900);
        List<Employee> shop = new List<Employee>(Staff.EmployeeShop);
        Staff.RefreshShop();
        Assert.Equal(100, Game.wealth);
        Assert.Equal(shop, Staff.EmployeeShop);
    }

    [Fact]
    public void AnEmployeeInAProjectCannotBeToggledFiredSacrificedOrPickedAgain()
    {
        Employee employee = Hire(0);
        NewProject(2, 0.6f).SendToSolve();
        Pick(employee, 0);
        employee.WorkRest();
        employee.FireEmployee();
        Game.wealth = 5000;
        employee.Sacrifice();
        Pick(employee, 1);
        // Each of the actions above must be refused. The status stays InProject, the employee
        // isn't fired, no sanity is granted even at 5000 wealth, and slot 1 stays empty.
        Assert.Equal("InProject", employee.Status.sprite.name);
        Assert.Single(Staff.EmployeeInf);
        Assert.Equal(0, Game.san);
        Assert.Null(Panel.ProjectMembers[1].employee);
        Assert.Single(Panel.ProjectEmployees);
    }

    [Fact]
    public void ShowUpdateColoursEachTotalAndMovesTheRate()
    {
        Panel.project = NewProject(4, 0.5f);
        Panel.basicRate = 0.5f;
        Panel.ability1 = 10;
        Panel.ability2 = 4;
        Panel.ability3 = 2;
        Panel.ability4 = 4;
        // Needs are 4 each. Totals 10 and 4 meet them and show green, while 2 falls short and
        // shows red. The expected rate of 0.6 is shown as the whole percentage "60".
        Panel.ShowUpdate();
        Color green = new Color(0, 1, 0, 1);
        Assert.Equal(green, Panel.ability1Text.color);
        Assert.Equal(green, Panel.ability2Text.color);
        Assert.Equal(new Color(1, 0, 0, 1), Panel.ability3Text.color);
        Assert.Equal("2", Panel.ability3Text.text);
        Assert.Equal(0.6f, Panel.successRate, 4);
        Assert.Equal("60", Panel.successRateText.text);
    }

    [Fact]
    public void ADeadlineClosesThePanelOnlyWhenItShowsThatProject()
    {
        Project shown = NewProject(2, 0.6f);
        Project other = NewProject(2, 0.6f);
        shown.SendToSolve();
        // Only the other project expires here, so the panel stays open on the shown one.
        other.countDown = 1;
        Scenes.Wait(1);
        Assert.True(Panel.gameObject.activeSelf);
        Panel.ProjectMembers[0].StartSelect();
        shown.countDown = 1;
        Scenes.Wait(1);
        Assert.False(Panel.gameObject.activeSelf);
        Assert.Null(Panel.project);
        // A selection started before the deadline must not reopen the closed panel.
        Hire(0).BeSelect();
        Assert.False(Panel.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(1f, true)]
    [InlineData(0f, false)]
    public void RewardPaysAndTrainsOnlyOnSuccess(float rate, bool succeeds)
    {
        Employee employee = Hire(0);
        employee.ChangeStatus(EmployeeStatus.InProject);
        employee.ability2 = 20;
        int san = employee.san;
        int abilities = Abilities(employee);
        float wealth = Game.wealth;
        // A rate of 1 always succeeds and 0 never does. After one frame the employee loses 32 san
        // and goes back to Work.
        Projects.StartProject(500, 0, rate, new List<Employee> { employee });
        Engine.Frame(0);
        Assert.Equal(san - 32, employee.san);
        Assert.Equal("Work", employee.Status.sprite.name);
        Assert.Equal(20, employee.ability2);
        // An ability already at 20 isn't raised. Training adds at most 1 to the total, and only
        // when the project succeeds.
        Assert.InRange(Abilities(employee) - abilities, 0, succeeds ? 1 : 0);
        Assert.Equal(succeeds ? wealth + 500 : wealth, Game.wealth);
        Assert.Equal(((int)Game.wealth).ToString(), Game.wealthText.text);
    }

    [Fact]
    public void OnePickEndsTheSelection()
    {
        Employee picked = Hire(0);
        Employee other = Hire(1);
        NewProject(2, 0.6f).SendToSolve();
        Pick(picked, 0);
        other.BeSelect();
        Assert.Equal("Work", other.Status.sprite.name);
        Assert.Same(picked, Assert.Single(Panel.ProjectEmployees));
        // Once the single pick has ended the selection, BeSelect after Return must not open the
        // panel again.
        Panel.Return();
        other.BeSelect();
        Assert.False(Panel.gameObject.activeSelf);
    }

    [Fact]
    public void CancelTakesAwayWhatThePickAdded()
    {
        Employee employee = Hire(0);
        employee.san = 50;
        employee.ability1 = 8;
        NewProject(2, 0.6f).SendToSolve();
        Pick(employee, 0);
        // At san 50 the pick adds 4 for ability1 8, half its value, so Cancel must take the total
        // back to 0.
        Assert.Equal("4", Panel.ability1Text.text);
        Panel.ProjectMembers[0].Cancel();
        Assert.Equal(0, Panel.ability1, 3);
        Assert.Equal("0", Panel.ability1Text.text);
    }

    [Fact]
    public void StartProjectHandsTheTeamOnAndEmptiesThePanel()
    {
        Employee employee = Hire(0);
        Project project = NewProject(2, 0.6f);
        project.SendToSolve();
        Pick(employee, 0);
        int san = employee.san;
        Panel.StartProject();
        Assert.Empty(Panel.ProjectEmployees);
        Assert.Null(Panel.ProjectMembers[0].employee);
        project.countDown = 5;
        Scenes.Wait(5);
        Assert.Equal("InProject", employee.Status.sprite.name);
        // After the countdown of 5 the employee is still InProject. Within 25 more waits the
        // project finishes and the employee is back at Work.
        Scenes.Wait(25);
        Assert.Equal(san - 32, employee.san);
        Assert.Equal("Work", employee.Status.sprite.name);
        NewProject(2, 0.6f).SendToSolve();
        // The emptied slot's portrait stays hidden when the next project opens the panel.
        Assert.False(Panel.ProjectMembers[0].imageInf.image.activeSelf);
    }
}
