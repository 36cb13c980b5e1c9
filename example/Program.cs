// The start: loads the menu, then hands the player's input to the scripts, one command a line, as Unity's host would.
// A sent message, like a click, happens within a frame: that frame is run, so the screen shows its outcome.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Length of one frame in seconds. Every frame the host runs advances the game by this fixed step,
// so a wait of 1 second is 30 frames.
const float frame = 1f / 30f;
// Ids shown by the show command are indices into this list. An object gets its id the first time
// show prints it. The list only grows and keeps objects from earlier scenes, so Find checks that
// an id still points at a live object.
var ids = new List<GameObject>();
Scenes.Register();
SceneManager.LoadScene(0);
// One frame runs after the menu is built, so the menu has had a frame before the first command is
// read.
Time.RunFrame(frame);

string line;
// The loop ends at the end of input, or once a script has called Application.Quit.
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    if (words[0] == "show" && words.Length == 1)
    {
        // Only root objects are listed here; Show walks down into each one's active children.
        foreach (var root in Live().Where(g => g.transform.parent == null)) Show(root, "");
    }
    else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
    {
        // Seconds are rounded to whole frames: 0.5 gives 15 frames, 0.01 gives 0 frames, and a
        // negative time runs no frame. The loop stops early if the game quits in between.
        for (int n = (int)MathF.Round(seconds / frame); n > 0 && !Application.hasQuit; n--) Time.RunFrame(frame);
    }
    else if (words[0] == "mouse" && words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
        && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
    {
        // This only moves the mouse; no frame is run until a later wait or send.
        Input.mousePosition = new Vector3(x, y, 0f);
    }
    else if (words[0] == "send" && (words.Length == 3 || words.Length == 4))
    {
        var target = Find(words[1]);
        if (target == null) continue;
        object value = null;
        // For a trigger or collision message, the fourth word is another object's id. Collision
        // messages get a Collision2D wrapping that object, and trigger messages get its
        // Collider2D, which is null if it has none.
        if (words.Length == 4 && (words[2].StartsWith("OnTrigger") || words[2].StartsWith("OnCollision")))
        {
            var other = Find(words[3]);
            if (other == null) continue;
            value = words[2].StartsWith("OnCollision") ? new Collision2D(other) : other.GetComponent<Collider2D>();
        }
        else if (words.Length == 4)
        {
            if (!double.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
            {
                Console.WriteLine("not a number: " + words[3]);
                continue;
            }
            // Whole numbers are passed as int and others as float, so "3" sends 3 and "2.5" sends
            // 2.5f.
            value = number == Math.Floor(number) ? (int)number : (object)(float)number;
        }
        // With only three words, value stays null and the message gets no argument.
        target.SendMessage(words[2], value);
        Time.RunFrame(frame);
    }
    else Console.WriteLine("unknown command: " + line + " (show, wait SECONDS, mouse X Y, send ID MESSAGE [ARG])");
}

// Every object that has a Transform counts as live. Find uses this to reject ids kept from a scene
// that has since been unloaded.
List<GameObject> Live() => UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Select(t => ((Transform)t).gameObject).ToList();

GameObject Find(string id)
{
    // The id must parse, be in range and still be live. Otherwise the caller gets null and skips
    // the command without running a frame.
    if (int.TryParse(id, out int i) && i >= 0 && i < ids.Count && Live().Contains(ids[i])) return ids[i];
    Console.WriteLine("no live object with id " + id);
    return null;
}

// One line an object: id, name, position, and what a screen would show of it; its live children below it.
void Show(GameObject go, string indent)
{
    if (!ids.Contains(go)) ids.Add(go);
    var p = go.transform.position;
    string seen = string.Format(CultureInfo.InvariantCulture, "{0}{1} {2} ({3:0.##}, {4:0.##})", indent, ids.IndexOf(go), go.name, p.x, p.y);
    var text = go.GetComponent<Text>();
    var sprite = go.GetComponent<SpriteRenderer>();
    var image = go.GetComponent<Image>();
    // The colour is taken from the first of Text, SpriteRenderer or Image that the object has, in
    // that order.
    Color? color = text?.color ?? sprite?.color ?? image?.color;
    if (text != null) seen += " text \"" + text.text.Replace("\n", "\\n") + "\"";
    if (sprite?.sprite != null || image?.sprite != null) seen += " sprite " + (sprite?.sprite ?? image.sprite).name;
    // Alpha is printed only below 1. With no coloured component, color is null and the comparison
    // is false.
    if (color?.a < 1f) seen += " alpha " + color.Value.a.ToString("0.##", CultureInfo.InvariantCulture);
    if (text != null && text.color.Equals(Color.red)) seen += " red";
    if (go.GetComponent<Button>()?.interactable == false) seen += " not interactable";
    Console.WriteLine(seen);
    foreach (Transform child in go.transform)
        if (child.gameObject.activeSelf) Show(child.gameObject, indent + "  ");
}
