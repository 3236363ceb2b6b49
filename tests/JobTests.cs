using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// One test a job of the game, each on the Level scene as example/ builds it, through the handlers the
/// scene calls and the stand-in's clock.
/// </summary>
public class JobTests : LevelTest
{
    [Fact]
    public void TitleScreenLoadsLevelAndExitQuits()
    {
        SceneManager.LoadScene("Start");
        StartScene title = Object.FindObjectOfType<StartScene>();
        GameManager old = Game;
        title.StartGame();
        Assert.Null(Object.FindObjectOfType<StartScene>());
        Assert.NotSame(old, Game);
        // Start has not run yet, so the label is still empty; the zero-length frame then fills it
        // from the 1000 that Scenes.Level set.
        Assert.Equal("", Game.wealthText.text);
        Engine.Frame(0);
        Assert.Equal("1000", Game.wealthText.text);
        Assert.True(Projects.isPreparing);

        SceneManager.LoadScene("Start");
        Object.FindObjectOfType<StartScene>().Exit();
        Assert.True(Engine.quit);
        Engine.quit = false;
    }

    [Fact]
    public void LabelsFollowWealthAndSanity()
    {
        Assert.Equal("1000", Game.wealthText.text);
        Assert.Equal("0", Game.sanText.text);
        Assert.False(Game.property.activeSelf);
        // The labels drop the fraction: 1000 - 0.5 = 999.5 shows as 999, and 0 + 2.7 shows as 2.
        Game.ChangeWealth(-0.5f);
        Game.ChangeSan(2.7f);
        Assert.Equal("999", Game.wealthText.text);
        Assert.Equal("2", Game.sanText.text);
    }

    [Fact]
    public void ShopShowsThreeCandidatesAndRerolls()
    {
        List<Employee> first = new List<Employee>(Staff.EmployeeShop);
        Assert.Equal(3, first.Count);
        for (int i = 0; i < 3; i++)
        {
            Employee candidate = first[i];
            foreach (int ability in new[] { candidate.ability1, candidate.ability2, candidate.ability3, candidate.ability4 })
            {
                Assert.InRange(ability, 1, 9);
            }
            Assert.Equal(Abilities(candidate), candidate.abilitySum);
            // Salary lies between 7 and 12.9 times the ability sum, so a sum of 20 gives 140 to
            // 258. The extra 0.01 allows for float rounding.
            Assert.InRange(candidate.salary, candidate.abilitySum * 7f, candidate.abilitySum * 12.9f + 0.01f);
            Assert.Equal(candidate.ability3.ToString(), Staff.EmployeeInShop[i].ability3.text);
            Assert.Equal((int)candidate.salary + "$", Staff.EmployeeInShop[i].salary.text);
            AssertSamePortrait(candidate.imageInf, Staff.EmployeeInShop[i].imageInf);
        }
        // The shop label counts down from 30 and reads 29s after one second. After 31 seconds the
        // old candidates are destroyed, compare equal to null, and the count starts over at 30s.
        Scenes.Wait(1);
        Assert.Equal("29s", Staff.timeText.text);
        Scenes.Wait(30);
        Assert.True(first[0] == null);
        Assert.Equal("30s", Staff.timeText.text);

        List<Employee> second = new List<Employee>(Staff.EmployeeShop);
        // A manual reroll costs 100, taking 1000 to 900. It also destroys the current candidates
        // and restarts the count.
        Staff.RefreshShop();
        Assert.Equal("900", Game.wealthText.text);
        Assert.True(second[1] == null);
        Assert.Equal("30s", Staff.timeText.text);
    }

    [Fact]
    public void HiringMovesTheCardAndStartsItsWork()
    {
        Staff.EmployeeToHire();
        Assert.True(Staff.HirePanel.activeSelf);
        Employee candidate = Staff.EmployeeShop[1];
        Employee hired = Hire(1);
        Assert.Same(candidate, hired);
        Assert.Same(Staff.EmployeeContent, hired.transform.parent);
        Assert.Equal("Work", hired.Status.sprite.name);
        Assert.Equal("工作中", hired.WorkRestProject.text);
        // Hiring starts work at once. Wealth already holds one earning of abilitySum × 3 (n is 3
        // on the prefab) less one salary, and san reads 96.
        Assert.Equal(96, hired.san);
        Assert.Equal(1000 + hired.abilitySum * 3 - hired.salary, Game.wealth, 2);
        Assert.Null(Staff.EmployeeShop[1]);
        Assert.False(Staff.EmployeeInShop[1].imageInf.image.activeSelf);
        Assert.Equal("", Staff.EmployeeInShop[1].salary.text);
        // A second Hire on the now empty slot adds nothing.
        Staff.Hire(1);
        Assert.Single(Staff.EmployeeInf);
        Staff.HireToEmployee();
        Assert.False(Staff.HirePanel.activeSelf);
    }

    [Fact]
    public void WorkCycleEarnsCostsSanAndPaysSalaryUntilFired()
    {
        Employee employee = Hire(0);
        float start = Game.wealth;
        float earning = employee.abilitySum * employee.n;
        // Each 2-second work cycle adds abilitySum × n and takes 4 san. After 10 seconds, five
        // cycles have paid and san is 96 - 5 × 4 = 76; the second salary also falls due by then.
        Scenes.Wait(2);
        Assert.Equal(start + earning, Game.wealth, 2);
        Assert.Equal(92, employee.san);
        Scenes.Wait(8);
        Assert.Equal(start + 5 * earning - employee.salary, Game.wealth, 2);
        Assert.Equal(76, employee.san);
        employee.FireEmployee();
        float fired = Game.wealth;
        // Once fired, the card earns and costs nothing more.
        Scenes.Wait(10);
        Assert.Equal(fired, Game.wealth);
    }

    [Fact]
    public void CardActionsToggleHarvestFireAndSacrifice()
    {
        Employee employee = Hire(0);
        employee.WorkRest();
        Assert.Equal("休息中", employee.WorkRestProject.text);
        employee.WorkRest();
        Assert.Equal("Work", employee.Status.sprite.name);

        // Harvesting takes the card's san from 96 to 48. Its bar then shows 48/100, and the game's
        // sanity label shows 48.
        employee.HarvestSoul();
        Assert.Equal(48, employee.san);
        Assert.Equal(0.48f, employee.sanRate.fillAmount, 3);
        Assert.Equal("48", Game.sanText.text);

        Employee victim = Hire(1);
        // The victim is destroyed at once, and the game's sanity stays at 48.
        victim.Sacrifice();
        Assert.True(victim == null);
        Assert.Equal(48, Game.san);

        Game.property.SetActive(true);
        employee.ShowInf();
        Assert.Equal((int)employee.salary + "$", employee.salaryText.text);
        // Firing removes the card from the list and hides the open property panel.
        employee.FireEmployee();
        Assert.Empty(Staff.EmployeeInf);
        Assert.False(Game.property.activeSelf);
    }

    [Fact]
    public void HoverShowsAbilitiesBesideTheCard()
    {
        Employee employee = Hire(0);
        PropertyPanel property = Game.property.GetComponent<PropertyPanel>();
        // The property panel sits 260 to the right of the card and 30 above it, so a card at x =
        // 400 puts it at 660. At x = 1200 it flips to the left, landing at 940.
        employee.transform.localPosition = new Vector3(400, 200, 0);
        employee.OnPointerEnter(new PointerEventData());
        Assert.True(Game.property.activeSelf);
        Assert.Equal(employee.ability4.ToString(), property.ability4.text);
        Assert.Equal(employee.transform.position.x + 260, property.transform.position.x);
        Assert.Equal(employee.transform.position.y + 30, property.transform.position.y);

        employee.transform.localPosition = new Vector3(1200, 200, 0);
        employee.OnPointerEnter(new PointerEventData());
        Assert.Equal(employee.transform.position.x - 260, property.transform.position.x);
        employee.OnPointerExit(new PointerEventData());
        Assert.False(Game.property.activeSelf);
    }

    [Fact]
    public void BoardGetsAProjectEvery15SecondsUntilTenAndDropsThemAtTheDeadline()
    {
        Scenes.Wait(15);
        Project project = Assert.Single(Projects.ProjectInf);
        Assert.Same(Projects.content, project.transform.parent);
        Assert.Contains(project.title, new[] { "教徒集会", "传播教义", "研究古籍", "拉拢帮派", "贿赂" });
        Assert.Equal(project.title, project.titleText.text);
        // ability2 lies between membersLimit and 12 × (membersLimit - 1); with a limit of 3, that
        // is 3 to 24.
        Assert.InRange(project.ability2, project.membersLimit, 12 * (project.membersLimit - 1));
        Assert.Equal(((int)project.profit).ToString(), project.profitText.text);
        Assert.Contains(project.countDown, new[] { 30, 15, 60 });
        Assert.Equal(project.countDown + "s", project.countDownText.text);

        // Cutting the countdown to 2 makes the project expire within 2 seconds, after which it is
        // destroyed and dropped from the list.
        project.countDown = 2;
        Scenes.Wait(2);
        Assert.True(project == null);
        Assert.Empty(Projects.ProjectInf);

        // Countdowns of 1000 keep every project from expiring. Once the board is full, a further
        // 16 seconds adds none and preparation has stopped.
        for (int i = 0; i < 10; i++)
        {
            NewProject(2, 0.3f);
        }
        Scenes.Wait(16);
        Projects.ProjectInf.ForEach(each => each.countDown = 1000);
        int count = Projects.ProjectInf.Count;
        Scenes.Wait(16);
        Assert.False(Projects.isPreparing);
        Assert.Equal(count, Projects.ProjectInf.Count);
    }

    [Fact]
    public void SolvingPanelTakesAndGivesBackTeamMembers()
    {
        Employee employee = Hire(0);
        Project project = NewProject(2, 0.6f);
        project.SendToSolve();
        Assert.True(Panel.gameObject.activeSelf);
        // The price is a quarter of the profit, cut to an integer, so a profit of 400 shows 100$.
        Assert.Equal("2", Panel.ability3TextNeed.text);
        Assert.Equal((int)project.profit + "$", Panel.profitText.text);
        Assert.Equal((int)(0.25f * project.profit) + "$", Panel.priceText.text);
        Assert.Equal(60, float.Parse(Panel.successRateText.text), 3);

        // StartSelect closes the panel so a card can be picked. BeSelect fills that slot, and the
        // next frame reopens the panel.
        Panel.ProjectMembers[2].StartSelect();
        Assert.False(Panel.gameObject.activeSelf);
        employee.BeSelect();
        Engine.Frame(0);
        Assert.True(Panel.gameObject.activeSelf);
        Assert.Same(employee, Panel.ProjectMembers[2].employee);
        Assert.Equal("InProject", employee.Status.sprite.name);
        // Slot values scale with san: at 96 the mask reads 0.96, and an ability1 of 5 adds 4.8 to
        // the panel, shown as 4.
        Assert.Equal(0.96f, Panel.ProjectMembers[2].mask.fillAmount, 3);
        AssertSamePortrait(employee.imageInf, Panel.ProjectMembers[2].imageInf);
        Assert.Equal(employee.ability1 * 0.96f, Panel.ability1, 3);
        Assert.Equal(((int)Panel.ability1).ToString(), Panel.ability1Text.text);

        // Cancel empties the slot, clears its mask and sends the card back to work.
        Panel.ProjectMembers[2].Cancel();
        Engine.Frame(0);
        Assert.Null(Panel.ProjectMembers[2].employee);
        Assert.Equal(0, Panel.ProjectMembers[2].mask.fillAmount);
        Assert.Equal("Work", employee.Status.sprite.name);
        Assert.Empty(Panel.ProjectEmployees);

        // Opening another project resets the panel and frees anyone picked for the last one.
        Pick(employee, 2);
        NewProject(2, 0.6f).SendToSolve();
        Assert.Null(Panel.ProjectMembers[2].employee);
        Assert.Empty(Panel.ProjectEmployees);
        Assert.Equal("Work", employee.Status.sprite.name);
    }

    [Fact]
    public void StartedProjectPaysItsTeamAfter30Seconds()
    {
        Employee employee = Hire(0);
        Project project = NewProject(0, 1);
        project.SendToSolve();
        Pick(employee, 0);
        int san = employee.san;
        int abilities = Abilities(employee);
        float wealth = Game.wealth;
        // During the 30-second run the card earns nothing from work. Wealth gains the profit less
        // three salaries, one every 10 seconds, san falls by 32, and the ability sum rises by 1.
        Panel.StartProject();
        Assert.False(Panel.gameObject.activeSelf);
        Scenes.Wait(30);
        Assert.Equal(san - 32, employee.san);
        Assert.Equal(abilities + 1, Abilities(employee));
        Assert.Equal("Work", employee.Status.sprite.name);
        Assert.Equal(wealth + project.profit - 3 * employee.salary, Game.wealth, 0);

        project.SendToSolve();
        Panel.StartProject();
        Assert.False(Panel.gameObject.activeSelf);
    }

    [Fact]
    public void DeleteAndReturnReleaseTheTeam()
    {
        Employee employee = Hire(0);
        Project project = NewProject(2, 0.6f);
        project.SendToSolve();
        Pick(employee, 1);
        // Return keeps the project on the board and frees its team. Delete also frees the team but
        // destroys the project.
        Panel.Return();
        Assert.False(Panel.gameObject.activeSelf);
        Assert.Equal("Work", employee.Status.sprite.name);
        Assert.Null(Panel.ProjectMembers[1].employee);
        Assert.False(Panel.ProjectMembers[1].imageInf.image.activeSelf);
        Assert.Contains(project, Projects.ProjectInf);

        project.SendToSolve();
        Pick(employee, 3);
        Panel.Delete();
        Assert.True(project == null);
        Assert.Empty(Projects.ProjectInf);
        Assert.Equal("Work", employee.Status.sprite.name);
        Assert.Empty(Panel.ProjectEmployees);
        Assert.Null(Panel.ProjectMembers[3].employee);
    }

    [Fact]
    public void PortraitsAreRandomPartsThatCloneExactly()
    {
        Employee employee = Hire(0);
        ImageConfig config = employee.imageInf.Randomlize();
        foreach (int part in new[] { config.back, config.front, config.fiveSenses })
        {
            Assert.InRange(part, 1, 6);
        }
        foreach (Color32 color in new[] { config.hairsColor, config.fiveSensesColor })
        {
            Assert.InRange(color.r, 100, 254);
            Assert.InRange(color.b, 100, 254);
            Assert.Equal(255, color.a);
        }
        Assert.Equal("FrontHairs" + config.front + "(Clone)", employee.imageInf.frontHairs.sprite.name);
        // Color32 converts to Color by dividing each channel by 255, so 200 becomes about 0.784.
        Assert.Equal((Color)config.hairsColor, employee.imageInf.backHairs.color);
        Staff.EmployeeInShop[2].imageInf.Clone(config);
        AssertSamePortrait(employee.imageInf, Staff.EmployeeInShop[2].imageInf);
    }
}
