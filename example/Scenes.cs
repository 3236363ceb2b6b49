// The host's part, in place of Unity's scene and prefab files: builds the "Start" and "Level" scenes and
// the two prefabs in code, with their fields wired as the editor would, and runs frames on the clock.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The prefabs are built now, outside any scene. The scene builders are only stored here and
    /// run later, when SceneManager.LoadScene asks for them.
    /// </summary>
    public static void Register()
    {
        Resources.Add("Prefab/EmployeeInf", EmployeeCard);
        Resources.Add("Prefab/ProjectInf", ProjectCard);
        Engine.AddScene("Start", () => Add<StartScene>(Screen(), "StartScene"));
        Engine.AddScene("Level", Level);
    }
    /// <summary>
    /// Game time passing frame by frame, ten frames a second.
    /// </summary>
    public static void Wait(float seconds)
    {
        // The frame count is rounded, not truncated: Wait(1.04) runs 10 frames and Wait(0.04) runs
        // none. Math.Round takes halves to even, so Wait(0.25) gives 2.5, which rounds to 2
        // frames.
        for (int i = 0; i < System.Math.Round(seconds * 10); i++)
        {
            Engine.Frame(0.1f);
        }
    }
    private static void Level()
    {
        Transform screen = Screen();
        GameManager game = Add<GameManager>(screen, "GameManager");
        game.wealth = 1000;
        Wire(game, "wealthText", "sanText");
        PropertyPanel property = Add<PropertyPanel>(screen, "Property");
        Wire(property, "ability1", "ability2", "ability3", "ability4");
        game.property = property.gameObject;

        // Both managers sit at the root, outside the Canvas. FindObjectOfType still finds them,
        // but Render never draws them.
        EmployeeManager employees = Add<EmployeeManager>(null, "EmployeeManager");
        employees.EmployeeContent = Node(screen, "Employees");
        employees.HirePanel = Node(screen, "HirePanel").gameObject;
        employees.timeText = Add<Text>(employees.HirePanel.transform, "timeText");
        for (int i = 0; i < 3; i++)
        {
            EmployeeInShop slot = Add<EmployeeInShop>(employees.HirePanel.transform, "Slot" + i);
            slot.imageInf = Portrait(slot.transform);
            Wire(slot, "ability1", "ability2", "ability3", "ability4", "salary");
            employees.EmployeeInShop.Add(slot);
        }
        // Hidden until the hire panel is opened, so clicks on its slots report "not on screen"
        // until then.
        employees.HirePanel.SetActive(false);

        ProjectManager projects = Add<ProjectManager>(null, "ProjectManager");
        projects.content = Node(screen, "Projects");
        ProjectSolvingPanel panel = Add<ProjectSolvingPanel>(screen, "SolvingPanel");
        Wire(panel, "titleText", "ability1Text", "ability2Text", "ability3Text", "ability4Text", "ability1TextNeed",
            "ability2TextNeed", "ability3TextNeed", "ability4TextNeed", "profitText", "priceText", "successRateText");
        for (int i = 0; i < 4; i++)
        {
            ProjectMember member = Add<ProjectMember>(panel.transform, "Member" + i);
            // The member's index matches its place in ProjectMembers.
            member.index = i;
            Wire(member, "mask");
            member.imageInf = Portrait(member.transform);
            // The portrait stays hidden until an employee fills the slot.
            member.imageInf.image.SetActive(false);
            panel.ProjectMembers.Add(member);
        }
        projects.projectSolvingPanal = panel;
        panel.gameObject.SetActive(false);
    }
    private static GameObject EmployeeCard()
    {
        Employee employee = Add<Employee>(null, "EmployeeInf");
        // Every card copied from this prefab starts with n set to 3.
        employee.n = 3;
        Wire(employee, "Status", "WorkRestProject", "salaryText", "sanRate");
        employee.imageInf = Portrait(employee.transform);
        return employee.gameObject;
    }
    private static GameObject ProjectCard()
    {
        Project project = Add<Project>(null, "ProjectInf");
        Wire(project, "titleText", "ability1Text", "ability2Text", "ability3Text", "ability4Text", "profitText", "countDownText");
        return project.gameObject;
    }
    private static ImageInf Portrait(Transform parent)
    {
        ImageInf portrait = Add<ImageInf>(parent, "imageInf");
        // The portrait's image is its own object, so hiding image also hides the hair and face
        // children under it.
        portrait.image = portrait.gameObject;
        Wire(portrait, "backHairs", "frontHairs", "fiveSenses");
        return portrait;
    }
    private static Transform Screen()
    {
        // A root with a Canvas is what Engine.Render draws; anything outside it stays off screen.
        Transform screen = Node(null, "Canvas");
        screen.gameObject.AddComponent<Canvas>();
        return screen;
    }
    private static Transform Node(Transform parent, string name)
    {
        // The GameObject constructor makes the node a root, and SetParent then moves it under
        // parent.
        Transform node = new GameObject(name).transform;
        if (parent != null)
        {
            node.SetParent(parent);
        }
        return node;
    }
    private static T Add<T>(Transform parent, string name) where T : Component, new()
    {
        return Node(parent, name).gameObject.AddComponent<T>();
    }
    /// <summary>
    /// Gives each named Text or Image field of owner a child object of its own, as the editor links them.
    /// </summary>
    private static void Wire(Component owner, params string[] fields)
    {
        foreach (string field in fields)
        {
            // GetField sees only public fields, so each name must match a public field of owner's
            // type exactly. Any field whose type is not Image gets a Text, and the child takes the
            // field's name, which is the label Render prints.
            System.Reflection.FieldInfo info = owner.GetType().GetField(field);
            Transform parent = owner.transform;
            info.SetValue(owner, info.FieldType == typeof(Image) ? Add<Image>(parent, field) : Add<Text>(parent, field));
        }
    }
}
