// The host's part: starts the title scene, then reads one click a line from standard input, runs it on
// the scene and prints the screen. "wait <seconds>" lets game time pass frame by frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Register must come first, since LoadScene and Resources.Load look up the scene builders and
    /// prefabs it adds. The loop stops at the end of input or once Application.Quit has set
    /// Engine.quit.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Start");
        // A zero-length frame runs Start on the new scene's behaviours without moving the clock,
        // so the first render already shows the labels they fill.
        Engine.Frame(0);
        Console.Write(Engine.Render());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string answer = Click(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            // Another zero-length frame after each click gives any object the click created its
            // Start, and lets every Update see the change before the screen is drawn.
            Engine.Frame(0);
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "> {0}   [{1:0.0}s]", line, Engine.time));
            // A non-null answer is an error message and is printed in place of the screen.
            Console.Write(answer ?? (Engine.quit ? "quit\n" : Engine.Render()));
        }
    }
    /// <summary>
    /// Runs the handler that the scene's button or pointer event would call; a click on something that is
    /// not on screen does nothing.
    /// </summary>
    public static string Click(string[] words)
    {
        float number = 0;
        // The second word is read as a float, both for wait and as a list index; with one word,
        // number stays 0. Words past the second are ignored.
        if (words.Length == 0 || words.Length > 1 && !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            return "type a handler's name, with a number where it takes one\n";
        }
        // The index truncates: "Hire 1.9" picks slot 1.
        int index = (int)number;
        // Every target is looked up before the switch. Any of them is null when the current scene
        // lacks it, as on the title screen.
        StartScene title = Object.FindObjectOfType<StartScene>();
        EmployeeManager employees = Object.FindObjectOfType<EmployeeManager>();
        ProjectManager projects = Object.FindObjectOfType<ProjectManager>();
        ProjectSolvingPanel panel = projects?.projectSolvingPanal;
        Employee card = At(employees?.EmployeeInf, index);
        Project project = At(projects?.ProjectInf, index);
        ProjectMember member = At(panel?.ProjectMembers, index);
        (Object, Action) click = words[0] switch
        {
            "wait" => (null, () => Scenes.Wait(number)),
            "StartGame" => (title, () => title.StartGame()),
            "Exit" => (title, () => title.Exit()),
            "EmployeeToHire" => (employees, () => employees.EmployeeToHire()),
            "HireToEmployee" => (employees?.HirePanel, () => employees.HireToEmployee()),
            "RefreshShop" => (employees?.HirePanel, () => employees.RefreshShop()),
            "Hire" => (At(employees?.EmployeeInShop, index), () => employees.Hire(index)),
            "WorkRest" => (card, () => card.WorkRest()),
            "FireEmployee" => (card, () => card.FireEmployee()),
            "HarvestSoul" => (card, () => card.HarvestSoul()),
            "Sacrifice" => (card, () => card.Sacrifice()),
            "BeSelect" => (card, () => card.BeSelect()),
            "ShowInf" => (card, () => card.ShowInf()),
            "OnPointerEnter" => (card, () => card.OnPointerEnter(new PointerEventData())),
            "OnPointerExit" => (card, () => card.OnPointerExit(new PointerEventData())),
            "SendToSolve" => (project, () => project.SendToSolve()),
            "StartSelect" => (member, () => member.StartSelect()),
            "Cancel" => (member, () => member.Cancel()),
            "StartProject" => (panel, () => panel.StartProject()),
            "Delete" => (panel, () => panel.Delete()),
            "Return" => (panel, () => panel.Return()),
            _ => (null, null)
        };
        (Object where, Action handler) = click;
        if (handler == null)
        {
            return "no such click: " + words[0] + "\n";
        }
        // A target may be a GameObject or a component, and a component is checked through its own
        // object. So a card under a hidden panel counts as off screen.
        GameObject target = where as GameObject ?? (where as Component)?.gameObject;
        // wait has no target object, so it alone skips the on-screen check.
        if (words[0] != "wait" && (target == null || !target.activeInHierarchy))
        {
            return "not on screen: " + string.Join(" ", words) + "\n";
        }
        handler();
        return null;
    }
    /// <summary>
    /// Gives null for a missing list or an out-of-range index, so a bad number ends as "not on
    /// screen" rather than as an exception.
    /// </summary>
    private static T At<T>(List<T> list, int index) where T : class
    {
        return list != null && index >= 0 && index < list.Count ? list[index] : null;
    }
}
