using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

// The session's commands: input for the next frame, frames, button clicks, dialog answers and `show`.
public class Commands
{
    readonly TextWriter output;

    public Commands(TextWriter output)
    {
        this.output = output;
    }

    public void Run(string line)
    {
        line = line.Split('#')[0].Trim();
        if (line.Length == 0)
            return;
        output.WriteLine("> " + line);
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "frames": Host.Frames(int.Parse(w[1])); break;
            case "key": Host.PressKey(Enum.Parse<KeyCode>(w[1])); break;
            case "touch": Host.BeginTouch(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
            case "drag": Drag(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
            case "click": Click(w[1], w.Length > 2 ? w[2] : null); break;
            case "answer": Answer(w[1]); break;
            case "focus": Host.Focus(true); break;
            case "show": Show(); break;
            default: output.WriteLine("error: unknown command " + w[0]); break;
        }
    }

    // The mouse goes down at the screen's centre, moves dx pixels over six frames and goes up.
    static void Drag(float dx)
    {
        float x = Screen.width / 2f;
        for (int i = 0; i <= 6; i++)
        {
            Host.SetMouse(true, x + dx * i / 6);
            Host.Frame();
        }
        Host.SetMouse(false, x + dx);
        Host.Frame();
    }

    // What a UI button does: a public method of a component on the named active object.
    void Click(string target, string arg)
    {
        int dot = target.LastIndexOf('.');
        GameObject go = GameObject.Find(target.Substring(0, dot));
        Type[] types = arg == null ? Type.EmptyTypes : new[] { typeof(int) };
        object[] args = arg == null ? new object[0] : new object[] { int.Parse(arg) };
        if (go != null)
            foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = c.GetType().GetMethod(target.Substring(dot + 1), types);
                if (m == null)
                    continue;
                try { m.Invoke(c, args); }
                catch (TargetInvocationException e) { output.WriteLine("error: " + e.InnerException); }
                return;
            }
        output.WriteLine("error: no active object " + target.Substring(0, dot) + " with that method");
    }

    void Answer(string answer)
    {
        if (MobileNativeDialog.Current == null)
            output.WriteLine("error: no dialog is open");
        else
            MobileNativeDialog.Current.Answer(Enum.Parse<MNDialogResult>(answer));
    }

    // The screen: texts, images, buttons and splashes of the active objects in scene order, the GUI
    // labels, and in a level the fox's cell and direction.
    void Show()
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            if (t.parent == null)
                Print(t, t.name);
        foreach (string label in Host.GuiLabels)
            output.WriteLine("label: " + label);
        Character fox = UnityEngine.Object.FindObjectOfType<Character>();
        if (fox != null)
            output.WriteLine("fox: cell " + fox.currentCellPoint + ", direction " + Host.GetField(fox, "currentDirection"));
    }

    void Print(Transform t, string path)
    {
        if (!t.gameObject.activeSelf)
            return;
        Text text = t.GetComponent<Text>();
        if (text != null && text.enabled)
            output.WriteLine(path + ": " + text.text);
        Button button = t.GetComponent<Button>();
        Image image = t.GetComponent<Image>();
        if (button != null && button.enabled)
            output.WriteLine(path + " [button]" + (button.interactable ? "" : " (not interactable)"));
        else if (image != null && image.enabled)
            output.WriteLine(path + (image.fillAmount < 1 ? " [image filled " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + "]" : " [image]"));
        SkeletonGraphic splash = t.GetComponent<SkeletonGraphic>();
        if (splash != null)
            output.WriteLine(path + " [animation: " + string.Join(", ", splash.AnimationState.GetQueue(0)) + "]");
        for (int i = 0; i < t.childCount; i++)
            Print(t.GetChild(i), path + "/" + t.GetChild(i).name);
    }
}
