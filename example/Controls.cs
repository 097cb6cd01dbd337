// The start's input and output: clicks buttons, sets toggles and dropdowns by object name, and describes what the
// screen shows. Used by the console start and by the tests.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Controls
{
    /// <summary>
    /// Components of type T on active objects of the live scenes.
    /// </summary>
    public static IEnumerable<T> Active<T>() where T : Component
    {
        return EngineHost.Roots().Where(r => r.activeInHierarchy).SelectMany(r => r.GetComponentsInChildren<T>());
    }

    /// <summary>
    /// "name" matches the object's name, "parent/name" also its parent's name.
    /// </summary>
    public static T Find<T>(string path) where T : Component
    {
        var parts = path.Split('/');
        return Active<T>().FirstOrDefault(c => c.name == parts[parts.Length - 1]
            && (parts.Length == 1 || (c.transform.parent != null && c.transform.parent.name == parts[0])));
    }

    /// <summary>
    /// Clicks the active button of that name as a touch would: a button that is not interactable ignores it.
    /// </summary>
    public static string Tap(string path)
    {
        var button = Find<Button>(path);
        if (button == null)
            return "no active button " + path;
        if (!button.IsActive() || !button.IsInteractable())
            return path + " is not interactable";
        button.onClick.Invoke();
        return null;
    }

    public static string Set(string path, string value)
    {
        var toggle = Find<Toggle>(path);
        if (toggle != null)
        {
            toggle.isOn = bool.Parse(value);
            return null;
        }
        var dropdown = Find<Dropdown>(path);
        if (dropdown == null)
            return "no active toggle or dropdown " + path;
        int index = dropdown.options.FindIndex(o => o.text == value);
        if (index < 0 && (!int.TryParse(value, out index) || index < 0 || index >= dropdown.options.Count))
            return "dropdown " + path + " has no option " + value;
        dropdown.value = index;
        return null;
    }

    public static string Show()
    {
        var text = new StringBuilder();
        var ui = UIsManager.Instance;
        var screen = ui != null && ui.targetScreen != null ? ui.targetScreen : null;
        text.AppendLine("screen: " + (screen != null ? screen.name : "-") + (ui != null && ui.m_Loading != null && ui.m_Loading.activeSelf ? " (loading)" : ""));
        var top = Active<TopBar>().FirstOrDefault();
        if (top != null)
            text.AppendLine("top bar: gold " + top.m_TxtGold.text + ", diamonds " + top.m_TxtDiamond.text + " | buttons: " + Buttons(top.gameObject));
        if (screen != null && screen.activeInHierarchy)
            text.AppendLine("  " + Texts(screen));
        var dialogues = Active<DialogueManager>().FirstOrDefault();
        if (dialogues != null)
        {
            foreach (Transform dialogue in dialogues.transform)
            {
                if (dialogue.gameObject.activeSelf)
                    text.AppendLine("dialogue " + dialogue.name + ": " + Texts(dialogue.gameObject));
            }
        }
        var game = Active<Game>().FirstOrDefault();
        if (game != null)
        {
            text.AppendLine("run: player x " + game.m_Player.transform.position.x.ToString("0.0")
                + ", gold " + GamePlay.Instance.gold + ", obstacles " + Active<Obstacle>().Count() + ", fish " + Active<Foods>().Count()
                + (game.isDead ? ", dead" : game.GetSpeed() == 0 ? ", stopped" : ""));
        }
        return text.ToString().TrimEnd();
    }

    static string Texts(GameObject root)
    {
        var texts = root.GetComponentsInChildren<Text>().Where(t => !string.IsNullOrEmpty(t.text)).Select(t => t.name + "=" + t.text);
        return string.Join(", ", texts) + " | buttons: " + Buttons(root);
    }

    static string Buttons(GameObject root)
    {
        // Nested buttons show as parent/name, the form tap takes for them.
        var buttons = root.GetComponentsInChildren<Button>().Where(b => b.IsInteractable())
            .Select(b => b.transform.parent == root.transform ? b.name : b.transform.parent.name + "/" + b.name);
        return string.Join(" ", buttons);
    }
}
