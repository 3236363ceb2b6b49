/*
 * Sets up each test with a freshly loaded Level scene and gives shortcuts to the game's singleton
 * managers and the project panel. It also has helpers that hire, create and tune projects, pick
 * team members and compare portraits. The constructor runs before every test, so each test starts
 * from the scene's initial state. The assembly attribute turns off parallel runs because all tests
 * share these static instances.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh Level scene as example/ builds it, with the handlers' owners and a few steps the tests share.
/// </summary>
public abstract class LevelTest
{
    protected static GameManager Game
    {
        get { return GameManager.Instance; }
    }
    protected static EmployeeManager Staff
    {
        get { return EmployeeManager.Instance; }
    }
    protected static ProjectManager Projects
    {
        get { return ProjectManager.Instance; }
    }
    protected static ProjectSolvingPanel Panel
    {
        get { return Projects.projectSolvingPanal; }
    }

    protected LevelTest()
    {
        Scenes.Register();
        SceneManager.LoadScene("Level");
        Engine.Frame(0);
    }
    protected static Employee Hire(int slot)
    {
        Staff.Hire(slot);
        // Reads the last entry, so it relies on Hire adding the new employee at the end of
        // EmployeeInf.
        return Staff.EmployeeInf[Staff.EmployeeInf.Count - 1];
    }
    protected static Project NewProject(int need, float basicRate)
    {
        Projects.RandomlizeProject();
        Project project = Projects.ProjectInf[Projects.ProjectInf.Count - 1];
        // A countdown of 1000 keeps the deadline from passing during a test. Setting all four
        // needs to the same value lets a test check totals against one number.
        project.countDown = 1000;
        project.ability1 = project.ability2 = project.ability3 = project.ability4 = need;
        project.basicRate = basicRate;
        return project;
    }
    protected static int Abilities(Employee employee)
    {
        return employee.ability1 + employee.ability2 + employee.ability3 + employee.ability4;
    }
    protected static void Pick(Employee employee, int slot)
    {
        // The slot has to start selecting before BeSelect, so the employee lands in that slot.
        Panel.ProjectMembers[slot].StartSelect();
        employee.BeSelect();
    }
    protected static void AssertSamePortrait(ImageInf expected, ImageInf actual)
    {
        Assert.True(actual.image.activeSelf);
        Assert.Equal(expected.backHairs.sprite.name, actual.backHairs.sprite.name);
        Assert.Equal(expected.frontHairs.sprite.name, actual.frontHairs.sprite.name);
        Assert.Equal(expected.fiveSenses.sprite.name, actual.fiveSenses.sprite.name);
        Assert.Equal(expected.backHairs.color, actual.frontHairs.color);
        Assert.Equal(expected.fiveSenses.color, actual.fiveSenses.color);
    }
}
